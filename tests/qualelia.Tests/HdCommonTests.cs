/*
 * Exercises the shared HD types mostly through their persistence paths: a test builds a value,
 * writes it with its own SaveToXml inside a Root element via RoundTrip, or copies it through
 * DataContractSerializer or protobuf-net, then reads it back and compares it. Other tests check
 * computed results directly: backup trigger times, text operators per reader feature, UNC path
 * trimming, escaped list merging, time range intersection, hd id parsing and user rights. Two
 * tests create and delete the same hdGeneral.cfg beside the executable. The "forms" collection
 * makes xUnit run these tests one at a time with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using qualelia.HD.Common;
using qualelia.HD.Common.Query;
using Xunit;

namespace qualelia.Tests
{
	[Collection("forms")]
	public class HdCommonTests
	{
		/// <summary>
		/// Wraps what the callback writes in a Root element so it forms one well-formed document.
		/// LoadXml runs after the using block because disposing the writer closes Root and flushes
		/// it into the builder. Callers pass doc.DocumentElement, that Root element, to the
		/// matching LoadFromXml.
		/// </summary>
		private static XmlDocument RoundTrip(Action<XmlWriter> write)
		{
			var sb = new StringBuilder();
			using (var w = XmlWriter.Create(sb))
			{
				w.WriteStartElement("Root");
				write(w);
				w.WriteEndElement();
			}
			var doc = new XmlDocument();
			doc.LoadXml(sb.ToString());
			return doc;
		}

		/// <summary>
		/// The serializer is built for the declared type T, and the stream is rewound to 0 because
		/// ReadObject starts at the current position. When T is a base type, a subtype instance
		/// comes back as that subtype only if the contract knows the subtype, and the store test
		/// relies on this.
		/// </summary>
		private static T DataContractRoundTrip<T>(T value)
		{
			var ser = new DataContractSerializer(typeof(T));
			using (var ms = new MemoryStream())
			{
				ser.WriteObject(ms, value);
				ms.Position = 0;
				return (T)ser.ReadObject(ms);
			}
		}

		// the schedule picks the earliest trigger and survives a save and load.
		[Fact]
		public void BackupScheduleComputesNextTimeAndSurvivesXml()
		{
			// Monday 4 March 2024 at 08:00 local time, kept in UTC. Results are turned back with
			// ToLocalTime so the expected values read as local clock times.
			var start = new DateTime(2024, 3, 4, 8, 0, 0, DateTimeKind.Local).ToUniversalTime();
			var daily = new BackupTriggerDaily { Period = 2, Start = start };
			var weekly = new BackupTriggerWeekly { Period = 1, Start = start };
			weekly.SetDaySelected(DayOfWeek.Friday, true);
			// Only the first task gets a store name, so the reload check can find it by position.
			var tasks = new List<BackupTask> { new BackupTask(false), new BackupTask(false) };
			tasks[0].StoreNames.Add("Line1");
			var schedule = new BackupTaskSchedule(new List<BackupTrigger> { daily, weekly }, tasks);

			// Tuesday 12:00 lies after Monday's firing, so neither trigger can return its start.
			var from = new DateTime(2024, 3, 5, 12, 0, 0, DateTimeKind.Local).ToUniversalTime();
			var calcTasks = new List<BackupTask>();
			var calcTriggers = new List<BackupTrigger>();
			// The schedule reports the winning trigger in calcTriggers and its time in next.
			// Assert.Same below shows that the list holds the schedule's own trigger object.
			Assert.True(schedule.Calculate(from, calcTasks, calcTriggers, out DateTime next));
			// every second day from Monday 08:00: Wednesday 08:00 comes before Friday
			Assert.Equal(new DateTime(2024, 3, 6, 8, 0, 0), next.ToLocalTime());
			Assert.Same(daily, calcTriggers[0]);
			Assert.Equal(new DateTime(2024, 3, 8, 8, 0, 0), weekly.Calculate(from).ToLocalTime());

			var doc = RoundTrip(w => schedule.SaveToXml(w, true));
			var loaded = BackupTaskSchedule.LoadFromXml(doc.DocumentElement, true);
			// The loaded schedule is a new object, so this check relies on Equals comparing
			// content.
			Assert.True(schedule.Equals(loaded));
			Assert.Equal("Line1", loaded.Tasks[0].StoreNames[0]);
		}

		[Fact]
		public void TriggersNeverFireBeforeAFutureStart()
		{
			var start = new DateTime(2030, 1, 10, 8, 0, 0, DateTimeKind.Local).ToUniversalTime();
			var from = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Local).ToUniversalTime();
			// Because from lies nine days before Start, both interval triggers return Start itself
			// and count nothing back from it.
			Assert.Equal(start, new BackupTriggerHourly { Period = 3, Start = start }.Calculate(from));
			Assert.Equal(start, new BackupTriggerDaily { Period = 2, Start = start }.Calculate(from));
			// Start is a Thursday
			var weekly = new BackupTriggerWeekly { Period = 1, Start = start };
			weekly.SetDaySelected(DayOfWeek.Friday, true);
			// With only Friday selected, the first Friday on or after the Thursday start is 11
			// January.
			Assert.Equal(new DateTime(2030, 1, 11, 8, 0, 0), weekly.Calculate(from).ToLocalTime());
		}

		[Fact]
		public void DisabledOrInvalidTriggersNeverFire()
		{
			var invalid = new BackupTriggerDaily { Period = 0 };
			Assert.Throws<InvalidOperationException>(() => invalid.Calculate(DateTime.UtcNow));
			var schedule = new BackupTaskSchedule(new List<BackupTrigger> { invalid }, new List<BackupTask> { new BackupTask(false) });
			// Inside a schedule the same trigger does not throw out of Calculate. The schedule
			// returns false and sets next to DateTime.MaxValue.
			Assert.False(schedule.Calculate(DateTime.UtcNow, new List<BackupTask>(), new List<BackupTrigger>(), out DateTime next));
			Assert.Equal(DateTime.MaxValue, next);
		}

		[Fact]
		public void MonthlyTriggerFiresOnSelectedDayOfSelectedMonth()
		{
			var monthly = new BackupTriggerMonthly { Start = new DateTime(2024, 1, 1, 6, 0, 0, DateTimeKind.Local).ToUniversalTime() };
			// Months are numbered from 1, so 4 is April. With the 15th selected and a from date of
			// 1 February, the result is 15 April at Start's time of day, 06:00.
			monthly.SetMonthSelected(4, true);
			monthly.SetMonthDaySelected(15, true);
			var next = monthly.Calculate(new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Local).ToUniversalTime());
			Assert.Equal(new DateTime(2024, 4, 15, 6, 0, 0), next.ToLocalTime());
		}

		// Legacy result constructor: a manual run has no trigger id.
		[Fact]
		public void BackupResultKeepsMessagesThroughXml()
		{
			var result = new BackupResult("Nightly", new BackupTask(true), new TimeRangeUtc(100, 200, true));
			result.Messages.Add(new HdValidationMessage(HdValidationType.Warning, "disk almost full"));
			var loaded = BackupResult.LoadFromXml(RoundTrip(w => result.SaveToXml(w, true)).DocumentElement, true);
			Assert.Equal(Guid.Empty, loaded.TriggerId);
			Assert.Equal("Nightly", loaded.TriggerName);
			Assert.Equal(HdValidationType.Warning, loaded.Messages[0].Type);
			Assert.Equal(200, loaded.Range.StopTicks);

			// These are the ticks of a real date plus one, so the value falls off every
			// millisecond boundary. Exact equality after the reload shows that the XML form loses
			// no precision.
			long today = new DateTime(2024, 1, 15, 10, 30, 0, DateTimeKind.Utc).Ticks + 1;
			result = new BackupResult("Nightly", new BackupTask(true), new TimeRangeUtc(today, today + 12345, true));
			loaded = BackupResult.LoadFromXml(RoundTrip(w => result.SaveToXml(w, true)).DocumentElement, true);
			Assert.Equal(today, loaded.Range.StartTicks);
		}

		[Fact]
		public void DataTypeParsesItsOwnStringAndNullsCompareEqual()
		{
			var type = new DataType(DataTypeX.NequiTime, DataTypeY.Float);
			// The string form must carry both axes so that Parse rebuilds a value which == accepts
			// as the original.
			Assert.True(DataType.Parse(type.ToString()) == type);
			DataType none = null;
			// The overloaded == must also accept a null operand and report two nulls as equal.
			Assert.True(none == null);
		}

		// hdGeneral.cfg is written beside the assembly and read back.
		[Fact]
		public void ServerConfigIsSavedAndReadFromHdGeneralCfg()
		{
			string path = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
			// Deleting the file first makes the constructor start with no file. It then uses port
			// 9180 and writes a new hdGeneral.cfg.
			File.Delete(path);
			var cfg = new HdServerConfig();
			Assert.Equal(9180, cfg.Port);
			Assert.True(File.Exists(path));
			cfg.Port = 9200;
			cfg.Language = "de";
			cfg.SaveToXml();
			// A fresh instance can get these values only from the file saved above.
			var again = new HdServerConfig();
			Assert.Equal(9200, again.Port);
			Assert.Equal("de", again.Language);
			// Another test in this class uses the same path, so the file is removed again.
			File.Delete(path);
		}

		// a filter expression keeps its meaning through XML.
		[Fact]
		public void QueryExpressionRoundTripsThroughXml()
		{
			var group = new GroupExpression { Type = GroupType.Or };
			group.Expressions.Add(new BinaryExpression
			{
				Left = new FieldExpression(FieldType.Text, "Msg"),
				Operator = new BinaryOperator(OperatorType.BeginsWith),
				Right = new ValueExpression("Alarm")
			});
			// An empty nested And group makes the round trip prove that empty groups are kept too.
			group.Expressions.Add(new GroupExpression { Type = GroupType.And });
			var doc = RoundTrip(w => group.SaveToXml(w, true));
			// Loading through the base type must rebuild the Or group with both children before
			// Equals can hold.
			var loaded = GroupableExpression.LoadFromXml(doc.DocumentElement);
			Assert.True(group.Equals(loaded));
			Assert.False(loaded.ContainsVariables());
		}

		[Fact]
		public void NegatedTextOperatorsNeedComputedValueFeature()
		{
			// Without reader features, five text operators are offered. With ComputedValue there
			// are eight, compared in exact order, so a reordering also fails.
			Assert.Equal(5, BinaryOperator.GetSupportedTextTypes(new List<ReaderFeature>()).Count);
			var all = new List<OperatorType>(BinaryOperator.GetSupportedTextTypes(new List<ReaderFeature> { ReaderFeature.ComputedValue })).ToArray();
			Assert.Equal(new[] { OperatorType.Equals, OperatorType.NotEquals, OperatorType.Contains, OperatorType.NotContains,
				OperatorType.BeginsWith, OperatorType.NotBeginsWith, OperatorType.EndsWith, OperatorType.NotEndsWith }, all);
		}

		// trailing backslashes are trimmed; comparison is case-sensitive.
		[Fact]
		public void UncPathTrimsTrailingBackslashes()
		{
			var a = new UncPath(@"\\srv\share\\ ", "user", "pw");
			// The input ends in two backslashes and a space, and Dir drops all three.
			Assert.Equal(@"\\srv\share", a.Dir);
			var b = new UncPath(@"\\SRV\share", "user", "pw");
			Assert.NotEqual(a, b);
			// ToLowerInvariant changes b in place, because its return value is ignored and b
			// equals a afterwards.
			b.ToLowerInvariant();
			Assert.Equal(a, b);
		}

		// a backslash inside an item survives the merge.
		[Fact]
		public void EscaperMergesAndSplitsStringLists()
		{
			var items = new List<string> { "a", @"b\c", "d" };
			string merged = Escaper.Merge(items);
			// Items are joined by single backslashes, and a backslash inside an item is doubled,
			// so Unmerge can still find where each item ends.
			Assert.Equal(@"a\b\\c\d", merged);
			Assert.Equal(items, Escaper.Unmerge(merged));
			// Replace swaps the separating backslashes for the given character and turns doubled
			// backslashes back into single ones.
			Assert.Equal(@"a|b\c|d", Escaper.Replace(merged, '|'));
		}

		[Fact]
		public void TimeRangeHelpersIntersectAndMerge()
		{
			var a = new TimeRangeUtc(100, 300, true);
			var b = new TimeRangeUtc(200, 400, true);
			Assert.Equal(new TimeRangeUtc(200, 300, true), TimeRangeUtc.Intersect(a, b));
			Assert.Equal(new TimeRangeUtc(100, 400, true), TimeRangeUtc.Merge(a, b));
			// The ranges 100-300 and 500-600 share nothing. Intersect still returns a range, and
			// IsValid rejects it.
			Assert.False(TimeRangeUtc.Intersect(a, new TimeRangeUtc(500, 600, true)).IsValid());
		}

		// hd ids name server, store, type and aggregate of a signal.
		[Fact]
		public void HdIdCarriesStoreAndAggregate()
		{
			var sig = new TimeReaderSignal("Temp1", LogicalType.TimeAnalog, new HdSegmentText("Temp", "", "", ""), true, false, false, DataTypeX.EquiTime, DataTypeY.Float);
			// The id string carries server, store, signal and aggregate. The static getters read
			// these parts back from the string alone.
			string id = HdId.GetId("srv", "Line1", sig, HdSignalAggregate.Maximum);
			Assert.True(HdId.IsHdId(id));
			Assert.Equal("Line1", HdId.GetStoreName(id));
			Assert.Equal(HdSignalAggregate.Maximum, HdId.GetAggregate(id));
			Assert.Equal(HdChannelType.TimeAnalog, HdId.GetType(id));
		}

		// a store goes over WCF with its known subtype; class enumerations compare by value.
		[Fact]
		public void ReaderStoreSurvivesDataContractSerialization()
		{
			var sig = new TimeReaderSignal("Temp1", LogicalType.TimeDigital, new HdSegmentText("Temp", "", "", ""), true, false, false, DataTypeX.EquiTime, DataTypeY.Bool);
			sig.AddInfo("MOD", "1. Press");
			// The store is held in a base-type variable, so DataContractRoundTrip serializes it as
			// HdReaderStore and the contract must restore the subtype.
			HdReaderStore store = new TimeReaderStore(new HdStoreId("srv", 9180, "Line1"), new List<TimeReaderSignal> { sig });
			var copy = DataContractRoundTrip(store);
			Assert.IsType<TimeReaderStore>(copy);
			Assert.Equal("Line1", copy.Id.StoreName);
			Assert.True(copy.SignalAt(0).Type == LogicalType.TimeDigital);
			Assert.False(copy.SignalAt(0).Type == LogicalType.TimeAnalog);
			Assert.Equal(new List<string> { "1. Press" }, copy.SignalAt(0).GetInfoStrings("MOD"));
		}

		// the AD password is kept obfuscated.
		[Fact]
		public void AdConnectionPasswordIsStoredObfuscated()
		{
			var cfg = new ADConnectionConfig { Password = "s3cret" };
			var copy = DataContractRoundTrip(cfg);
			Assert.Equal("s3cret", copy.Password);
			var ser = new DataContractSerializer(typeof(ADConnectionConfig));
			using (var ms = new MemoryStream())
			{
				ser.WriteObject(ms, cfg);
				// The serialized bytes, read as UTF-8, must not hold the password as plain text,
				// even though it reads back unchanged.
				Assert.DoesNotContain("s3cret", Encoding.UTF8.GetString(ms.ToArray()));
			}
		}

		// a camera signal needs its camera info fields to be valid.
		[Fact]
		public void CameraWriterSignalNeedsCameraInfoFields()
		{
			var sig = new TimeWriterSignal("Cam1", LogicalType.TimeCamera, new DataType(DataTypeX.EquiTime, DataTypeY.RunInt64), 100000, new HdSegmentText("Cam", "", "", ""));
			// A TimeCamera signal without info fields is invalid. The test only shows that setting
			// both Camera and VideoServer makes it valid.
			Assert.False(sig.IsValid());
			sig.AddInfoField("Camera", "cam1");
			sig.AddInfoField("VideoServer", "vs1");
			Assert.True(sig.IsValid());
		}

		// Writer payloads go to IHdWriterContract.Write with the protobuf-net serializer.
		[Fact]
		public void WriterDataKeepsItsKindThroughProtobuf()
		{
			HdWriterData data = new TimeWriterData(new List<TimeWriterSlice>(), new List<HdWriterBlob> { new HdWriterBlob(new byte[] { 1, 2 }, new byte[] { 3 }) });
			// DeepClone writes and reads through protobuf-net. Although the declared type is
			// HdWriterData, the copy must still be a TimeWriterData holding its blob bytes.
			var copy = ProtoBuf.Serializer.DeepClone(data);
			var time = Assert.IsType<TimeWriterData>(copy);
			Assert.Equal(new byte[] { 1, 2 }, time.Blobs[0].DataX);
			Assert.Equal(data.ByteSize, copy.ByteSize);
		}

		// Store configuration with its storage goes through the XML kept with backups.
		[Fact]
		public void StoreConfigRoundTripsThroughXml()
		{
			var cfg = new HdStoreConfig("Line1", HdStoreType.Event);
			cfg.Storage.UncPath = new UncPath(@"\\srv\hd", "u", "p");
			cfg.Storage.SizeGB = 50;
			// The last flag of SaveToXml and LoadFromXml controls the credentials. With true, the
			// whole UNC path, password included, compares equal.
			var withCred = HdStoreConfig.LoadFromXml(RoundTrip(w => cfg.SaveToXml(w, true, true)).DocumentElement, true, true);
			Assert.Equal(HdStoreType.Event, withCred.Type);
			Assert.Equal(50, withCred.Storage.SizeGB);
			Assert.Equal(cfg.Storage.UncPath, withCred.Storage.UncPath);
			var noCred = HdStoreConfig.LoadFromXml(RoundTrip(w => cfg.SaveToXml(w, true, false)).DocumentElement, true, false);
			// When the store is saved and loaded without credentials, the password comes back as
			// an empty string.
			Assert.Equal("", noCred.Storage.UncPath.Pass);
		}

		// A user's server rights must all be held; a store right covers all stores or the named ones
		// (or one time period of a store); the administrator holds every right.
		[Fact]
		public void UserRightsCombineServerFlagsAndStoreRanges()
		{
			var user = new PdaClientUser("op") { ServerRights = PdaClientUser.ServerFlags.View | PdaClientUser.ServerFlags.Backup };
			Assert.True(user.HasRight(PdaClientUser.ServerFlags.Backup));
			// A request for several flags needs every one of them. Backup is held, but ConfigAdmin
			// is not.
			Assert.False(user.HasRight(PdaClientUser.ServerFlags.Backup | PdaClientUser.ServerFlags.ConfigAdmin));
			// StoreRights is indexed by the StoreFlags value. The entry "Line1\Shifts" names
			// Shifts within store Line1, so Batches does not pass.
			user.StoreRights[(int)PdaClientUser.StoreFlags.Write].AllowedStores.Add("Line1\\Shifts");
			Assert.True(user.HasRight(PdaClientUser.StoreFlags.Write, "Line1", "Shifts"));
			Assert.False(user.HasRight(PdaClientUser.StoreFlags.Write, "Line1", "Batches"));
			// The AllStores range lets any store name pass, such as Line2, without it being
			// listed.
			user.StoreRights[(int)PdaClientUser.StoreFlags.ModStore].StoreRange = PdaClientUser.HdStoreRight.StoreRightRange.AllStores;
			Assert.True(user.HasRight(PdaClientUser.StoreFlags.ModStore, "Line2"));
			user.IsAdmin = true;
			Assert.True(user.HasRight(PdaClientUser.ServerFlags.ConfigAdmin));
		}

		// the system information entries are kept in hdGeneral.cfg and read again.
		[Fact]
		public void ServerConfigKeepsSystemInformation()
		{
			string path = Path.Combine(DirHelper.ExecutableDir, "hdGeneral.cfg");
			File.Delete(path);
			var cfg = new HdServerConfig();
			cfg.SystemInformation["Site"] = "Hall 3";
			// If saving fails, the out error text becomes the assert message.
			Assert.True(cfg.SaveToXml(out string error), error);
			cfg.SystemInformation.Clear();
			// Clearing first makes the reload the only way the entry can come back.
			cfg.LoadFromXml();
			Assert.Equal("Hall 3", cfg.SystemInformation["Site"]);
			File.Delete(path);
		}

		// A DAT file's writer configuration is shown as the reader store it makes; linked fields
		// take the names given to their numbers.
		[Fact]
		public void WriterConfigBecomesReaderStore()
		{
			var sig = new TimeWriterSignal("T1", LogicalType.TimeAnalog, new DataType(DataTypeX.EquiTime, DataTypeY.Float), 1000, new HdSegmentText("Temp"));
			// ToReaderStore must look up field MOD with number 3 in the configuration's info
			// fields and give the reader signal that text.
			sig.AddLinkedField("MOD", 3);
			var cfg = new TimeWriterConfig(null, new HdStoreId("srv", 9180, "Line1"), new[] { sig }, new HdWriterProfile[0], 0, true);
			cfg.AddInfoField("MOD", 3, "Press");
			var store = Assert.IsType<TimeReaderStore>(cfg.ToReaderStore());
			Assert.Equal("T1", store.SignalAt(0).Id);
			Assert.Equal(new List<string> { "Press" }, store.SignalAt(0).GetInfoStrings("MOD"));
		}

		// The stores' database connections go to the server as XML with the connection string hidden.
		[Fact]
		public void SqlConfigurationsRoundTripWithHiddenSecrets()
		{
			var configs = new qualelia.SqlDialect.Configuration.SqlConfigurationCollection();
			configs.AddConfiguration(new qualelia.SqlDialect.Configuration.SqlDialectConfiguration(2, "MySql", "Server=db;Password=pw"));
			// SaveToXml takes the transform for the connection strings and the root element name.
			// LoadFromXml gets the inverse transform, so the text matches after loading.
			string xml = configs.SaveToXml(qualelia.HD.Core.ObfuscateHelper.Obfuscate, "Connections");
			Assert.DoesNotContain("Password=pw", xml);
			var loaded = new qualelia.SqlDialect.Configuration.SqlConfigurationCollection();
			loaded.LoadFromXml(xml, qualelia.HD.Core.ObfuscateHelper.Deobfuscate);
			// Single checks that exactly one configuration was read back, and IsType checks that
			// it kept its concrete class.
			var config = Assert.IsType<qualelia.SqlDialect.Configuration.SqlDialectConfiguration>(Assert.Single(loaded.Configurations));
			Assert.Equal("MySql", config.DbType);
			Assert.Equal("Server=db;Password=pw", config.ConnectionString);
		}
	}
}
