// Stand-in for the HD server's SNMP values (GetSnmpValue, CreateMibFiles of the status service):
// the nodes under 1.3.6.1.4.1.45120 are those of the MIB module the stand-in ships
// (QUALELIA-HD-MIB.mib, embedded), which gives each node its name, syntax and description; the
// value is computed from the stand-in's state when asked (a column gives the values of its rows,
// a table its number of rows). No SNMP agent runs: SNMP managers get nothing from here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using qualelia.HD.Common;
using SnmpValue = qualelia.HD.Common.Status.SnmpValue;

namespace HdServer
{
	internal static class Snmp
	{
		public const string MibFile = "QUALELIA-HD-MIB.mib";

		private class Node
		{
			public string Name, Parent, Syntax, Description;
			public int Number;
		}

		/// <summary>
		/// The MIB's nodes by OID.
		/// </summary>
		private static readonly Lazy<Dictionary<string, Node>> nodes = new Lazy<Dictionary<string, Node>>(() =>
		{
			string mib = new StreamReader(typeof(Snmp).Assembly.GetManifestResourceStream(MibFile)).ReadToEnd();
			var found = Regex.Matches(mib, @"(\w+) OBJECT IDENTIFIER ::= \{ (\w+) (\d+) \}").Cast<Match>()
				.Select(m => new Node { Name = m.Groups[1].Value, Parent = m.Groups[2].Value, Number = int.Parse(m.Groups[3].Value), Syntax = "OBJECT IDENTIFIER", Description = "" })
				.Concat(Regex.Matches(mib, @"(\w+) OBJECT-TYPE SYNTAX (.+?) ACCESS .*?DESCRIPTION ""([^""]*)"".*?::= \{ (\w+) (\d+) \}", RegexOptions.Singleline).Cast<Match>()
				.Select(m => new Node { Name = m.Groups[1].Value, Syntax = m.Groups[2].Value, Description = m.Groups[3].Value, Parent = m.Groups[4].Value, Number = int.Parse(m.Groups[5].Value) }))
				.ToDictionary(n => n.Name);
			string Oid(Node n) => (n.Parent == "enterprises" ? "1.3.6.1.4.1" : Oid(found[n.Parent])) + "." + n.Number;
			return found.Values.ToDictionary(Oid);
		});

		/// <summary>
		/// Name, syntax, description and current value of the node; null for an OID the MIB lacks.
		/// </summary>
		public static SnmpValue Value(string oid)
		{
			if (!nodes.Value.TryGetValue(oid ?? "", out var node))
				return null;
			return new SnmpValue { Name = node.Name, Type = node.Syntax, Description = node.Description, Value = Values.TryGetValue(node.Name, out var value) ? value() : "" };
		}

		/// <summary>
		/// Writes the MIB file into the data folder and returns its name there.
		/// </summary>
		public static string WriteMib()
		{
			using (var file = File.Create(Path.Combine(State.DataDir, MibFile)))
				typeof(Snmp).Assembly.GetManifestResourceStream(MibFile).CopyTo(file);
			return MibFile;
		}

		private static string Time(DateTime utc) => utc == DateTime.MinValue ? "" : utc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");

		private static string Truth(bool value) => value ? "true" : "false";

		private static List<HdStoreConfig> Stores()
		{
			lock (State.Lock)
				return State.Stores.ToList();
		}

		private static List<Session> Readers()
		{
			lock (State.Lock)
				return State.Sessions.Where(s => s.Writer == null).ToList();
		}

		private static List<HdWriterInfo> Writers()
		{
			lock (State.Lock)
				return State.Writers.ToList();
		}

		/// <summary>
		/// The scheduled tasks with their triggers (paired by index, as the schedule keeps them).
		/// </summary>
		private static List<(BackupTask Task, BackupTrigger Trigger)> Schedule()
		{
			BackupTaskSchedule schedule;
			lock (State.Lock)
				schedule = State.ScheduleFromXml(State.Schedule);
			return schedule.Triggers.Select((t, i) => (schedule.Tasks[i], t)).ToList();
		}

		private static List<BackupActive> Active() => new InfoService().GetActiveBackups();

		private static List<BackupResult> History()
		{
			lock (State.Lock)
				return State.History.ToList();
		}

		private static List<(HdStoreConfig Store, TimePeriodConfig Tp)> TimePeriods() => Stores().SelectMany(s => (s.TimePeriods ?? new TimePeriodConfig[0]).Select(tp => (s, tp))).ToList();

		/// <summary>
		/// The mounted drives that hold a store folder (the longest mount point above it).
		/// </summary>
		private static List<DriveInfo> Disks()
		{
			var drives = DriveInfo.GetDrives();
			return Stores().Select(s => Path.GetFullPath(s.Storage.UncPath.Dir))
				.Select(dir => drives.Where(d => dir.StartsWith(d.Name)).OrderByDescending(d => d.Name.Length).FirstOrDefault())
				.Where(d => d != null).GroupBy(d => d.Name).Select(g => g.First()).ToList();
		}

		/// <summary>
		/// A column: the cell of each row, the rows separated by "; ".
		/// </summary>
		private static Func<string> Column<T>(Func<List<T>> rows, Func<T, object> cell) => () => string.Join("; ", rows().Select(cell));

		private static Func<string> Rows<T>(Func<List<T>> rows) => () => rows().Count.ToString();

		private static readonly Dictionary<string, Func<string>> Values = new Dictionary<string, Func<string>>
		{
			["libName"] = () => typeof(Snmp).Assembly.GetName().Name,
			["libVersion"] = () => typeof(Snmp).Assembly.GetName().Version.ToString(),
			["libHostName"] = Dns.GetHostName,
			["libSystemTime"] = () => Time(DateTime.UtcNow),
			["generalTitle"] = () => "HD server stand-in on " + Dns.GetHostName() + ":" + State.Port,
			["generalVersion"] = () => typeof(Snmp).Assembly.GetName().Version.ToString(),
			// no licence: not valid, and none of its details
			["licValid"] = () => Truth(false),
			["serviceRunning"] = () => Truth(true),
			["servicePort"] = () => State.Port.ToString(),
			["storeTable"] = Rows(Stores),
			["storeName"] = Column(Stores, s => s.Name),
			["storeType"] = Column(Stores, s => s.Type),
			["storeDirectory"] = Column(Stores, s => s.Storage.UncPath.Dir),
			["storeEnabled"] = Column(Stores, s => Truth(s.Enabled)),
			["storeSizeLimit"] = Column(Stores, s => s.Storage.SizeGB),
			["storeTimeLimit"] = Column(Stores, s => s.Storage.TimeInUnits + " " + s.Storage.TimeUnit),
			["storeSignalCount"] = Column(Stores, s => State.ReadSignals(s).Count),
			["storeTempDirectory"] = Column(Stores, s => s.TempStorage.UncPath?.Dir),
			["storeTempEnabled"] = Column(Stores, s => Truth(s.TempStorage.Enabled)),
			["storeTempSizeLimit"] = Column(Stores, s => s.TempStorage.SizeGB),
			["readClientTable"] = Rows(Readers),
			["readClientName"] = Column(Readers, s => s.Info.Source),
			["readClientAddress"] = Column(Readers, s => s.Info.IpAddress),
			["readClientThroughput"] = Column(Readers, s => s.Info.Throughput),
			["readClientType"] = Column(Readers, s => s.Info.Type),
			["writeClientTable"] = Rows(Writers),
			["writeClientName"] = Column(Writers, w => w.Source),
			["writeClientAddress"] = Column(Writers, w => w.IpAddress),
			["writeClientStore"] = Column(Writers, w => w.StoreName),
			["writeClientMode"] = Column(Writers, w => w.Offline ? "offline" : "online"),
			["writeClientSignalCount"] = Column(Writers, w => w.SignalCount),
			["writeClientBufferSize"] = Column(Writers, w => w.BufferText),
			["writeClientThroughput"] = Column(Writers, w => w.ThroughputBuffer),
			["writeClientDiskThroughput"] = Column(Writers, w => w.ThroughputDisk),
			["writeClientType"] = Column(Writers, w => w.Type),
			["scheduleTable"] = Rows(Schedule),
			["scheduleStart"] = Column(Schedule, s => s.Trigger.Enabled && s.Trigger.IsValid() ? Time(s.Trigger.Calculate(DateTime.UtcNow)) : ""),
			["scheduleTrigger"] = Column(Schedule, s => s.Trigger.Name),
			["scheduleStores"] = Column(Schedule, s => string.Join(", ", s.Task.StoreNames)),
			["scheduleRange"] = Column(Schedule, s => s.Task.Range),
			["activeBackupTable"] = Rows(Active),
			["activeStart"] = Column(Active, a => Time(a.Result.Range.StartTimeUtc)),
			["activeTrigger"] = Column(Active, a => a.Result.TriggerName),
			["activeStores"] = Column(Active, a => string.Join(", ", a.Result.Task.StoreNames)),
			["activeRange"] = Column(Active, a => a.Result.Task.Range),
			["activeMessage"] = Column(Active, a => a.Result.Messages.LastOrDefault()?.Text),
			["activeProgress"] = Column(Active, a => (int)a.PctProgress),
			["historyTable"] = Rows(History),
			["historyStart"] = Column(History, h => Time(h.Range.StartTimeUtc)),
			["historyStop"] = Column(History, h => Time(h.Range.StopTimeUtc)),
			["historyTrigger"] = Column(History, h => h.TriggerName),
			["historyStores"] = Column(History, h => string.Join(", ", h.Task.StoreNames)),
			["historyRange"] = Column(History, h => h.Task.Range),
			["historyResult"] = Column(History, h => h.Summary.FirstOrDefault()?.Text),
			["tpStoreTable"] = Rows(TimePeriods),
			["tpStoreName"] = Column(TimePeriods, t => t.Tp.Name),
			["tpParentStore"] = Column(TimePeriods, t => t.Store.Name),
			["tpComment"] = Column(TimePeriods, t => t.Tp.Comment),
			["tpDatabase"] = Column(TimePeriods, t => t.Tp.ExternalDB ? t.Tp.DBType : t.Tp.GetInternalDbFilePath(t.Store.Storage.UncPath.Dir)),
			["tpTable"] = Column(TimePeriods, t => t.Tp.TimePeriodTableName),
			["tpEnabled"] = Column(TimePeriods, t => Truth(t.Tp.Enabled)),
			["tpTimeLimit"] = Column(TimePeriods, t => t.Tp.UseParentStoreTimeLimit ? "as the store" : t.Tp.TimeInUnits + " " + t.Tp.TimeUnit),
			["apiRunning"] = () => Truth(string.IsNullOrEmpty(ApiService.Info().Error) && ApiService.Info().Enabled),
			["apiPort"] = () => ApiService.Info().Port.ToString(),
			["apiLastMessageTime"] = () => Time(ApiService.Info().Clients.Select(c => c.RequestDateUtc).DefaultIfEmpty().Max()),
			["diskTable"] = Rows(Disks),
			["diskName"] = Column(Disks, d => d.Name),
			["diskEnabled"] = Column(Disks, d => Truth(d.IsReady)),
			["diskTotalSpace"] = Column(Disks, d => d.IsReady ? d.TotalSize / (1 << 20) + " MB" : ""),
			["diskFreeSpace"] = Column(Disks, d => d.IsReady ? d.AvailableFreeSpace / (1 << 20) + " MB" : ""),
		};
	}
}
