// Stand-in for the HD server's time period service ("HdTimePeriodService", IHdTimePeriodContract)
// and for the time period queries of the reader service (TimePeriodQueryRequest on Request). The
// time periods of a store's time period (TimePeriodConfig of its store configuration) are kept as
// rows in the store folder, TimePeriod/<time period id>.xml (a List<TimePeriod>); no contract of
// the HD client writes time periods, so rows are there only where they were put. A query lists the
// rows that overlap its range, removals delete rows or info fields, and the metadata describes the
// info fields the rows hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.SqlDialect;

namespace HdServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class TimePeriodService : IHdTimePeriodContract
	{
		private static readonly Dictionary<Type, DbDataType> Types = new Dictionary<Type, DbDataType>
		{
			{ typeof(string), DbDataType.Text }, { typeof(int), DbDataType.Integer }, { typeof(long), DbDataType.BigInteger }, { typeof(float), DbDataType.Float },
			{ typeof(double), DbDataType.Double }, { typeof(bool), DbDataType.Boolean }, { typeof(DateTime), DbDataType.DateTime },
		};

		/// <summary>
		/// The user named by SetUserCredentials, if name and password match.
		/// </summary>
		private StoredUser user;

		public void SetUserCredentials(HdUserType type, string userName, string password)
			=> user = ReaderService.Check(ObfuscateHelper.Deobfuscate(userName), ObfuscateHelper.Deobfuscate(password));

		/// <summary>
		/// The rows kept for the store's time period of that name; an unknown one is a fault.
		/// Callers hold State.Lock.
		/// </summary>
		private static List<TimePeriod> Rows(string storeName, string timePeriodName, out string file)
		{
			var store = State.FindStore(storeName);
			var tp = store?.TimePeriods?.FirstOrDefault(t => t.Name == timePeriodName);
			if (tp == null)
				throw new FaultException("Unknown time period " + storeName + "\\" + timePeriodName);
			file = State.TimePeriodFile(store, tp);
			return File.Exists(file) ? State.ReadXml<List<TimePeriod>>(file) : new List<TimePeriod>();
		}

		/// <summary>
		/// Each info field the rows hold, in order of first appearance, typed by its first value.
		/// </summary>
		public List<TimePeriodMetaData> GetMetaData(string storeName, string timePeriodName)
		{
			lock (State.Lock)
				return Rows(storeName, timePeriodName, out _).SelectMany(t => t.InfoFields).GroupBy(f => f.Name)
					.Select(g => new TimePeriodMetaData(g.Key, g.Key, "", "", "", "", Types.TryGetValue(g.First().Value?.GetType() ?? typeof(string), out var type) ? type : DbDataType.Text, false, null))
					.ToList();
		}

		public HdValidationMessage[] RemoveTimePeriods(string storeName, string timePeriodName, List<long> ids)
			=> Remove(storeName, timePeriodName, "time periods", rows => rows.RemoveAll(t => ids.Contains(t.Id)));

		/// <summary>
		/// Of the rows overlapping the range: an open one goes if open, one starting before the
		/// range if startingBefore, one ending after it if endingAfter; the others go.
		/// </summary>
		public HdValidationMessage[] RemoveTimePeriodRange(string storeName, string timePeriodName, TimeRangeUtc range, bool startingBefore, bool endingAfter, bool open)
			=> Remove(storeName, timePeriodName, "time periods", rows => rows.RemoveAll(t => Overlaps(t, range)
				&& (t.StartUtcTicks >= range.StartTicks || startingBefore) && (t.EndTime == null ? open : t.EndUtcTicks <= range.StopTicks || endingAfter)));

		public HdValidationMessage[] RemoveInfoFields(string storeName, string timePeriodName, List<string> columns)
			=> Remove(storeName, timePeriodName, "info fields", rows =>
			{
				int count = columns.Count(c => rows.Any(t => t.InfoFields.Any(f => f.Name == c)));
				rows.ForEach(t => t.InfoFields.RemoveAll(f => columns.Contains(f.Name)));
				return count;
			});

		/// <summary>
		/// Changes the rows by removal (which counts what it removed) and saves them. When user
		/// administration is active (a user has a password), only an admin may.
		/// </summary>
		private HdValidationMessage[] Remove(string storeName, string timePeriodName, string what, Func<List<TimePeriod>, int> removal)
		{
			string text;
			try
			{
				lock (State.Lock)
				{
					if (State.Users.Any(u => u.Password != "") && user?.Admin != true)
						throw new FaultException("No right to change the time periods of " + storeName);
					var rows = Rows(storeName, timePeriodName, out var file);
					text = removal(rows) + " " + what + " removed from " + storeName + "\\" + timePeriodName;
					Directory.CreateDirectory(Path.GetDirectoryName(file));
					State.WriteXml(file, rows);
				}
			}
			catch (FaultException ex)
			{
				return new[] { new HdValidationMessage(HdValidationType.Error, ex.Message) };
			}
			State.Log(HdValidationType.Info, text + (user != null ? " by " + user.Name : ""));
			return new[] { new HdValidationMessage(HdValidationType.Info, text) };
		}

		private static bool Overlaps(TimePeriod t, TimeRangeUtc range) => t.StartUtcTicks <= range.StopTicks && (t.EndTime == null || t.EndUtcTicks >= range.StartTicks);

		/// <summary>
		/// One answer per time period the query names: its rows overlapping the query's range,
		/// newest first, at most MaxResults (0: all), with the info fields asked for (none named:
		/// all). The last answer is final.
		/// </summary>
		internal static List<TimePeriodRequestResponse> Answer(TimePeriodQueryRequest request)
		{
			TimeRangeUtc range = request.Query.Range;
			var answers = request.Query.Queries.Select((q, i) =>
			{
				string store = q.HdSignal?.StoreName, name = q.HdSignal?.Id;
				try
				{
					List<TimePeriod> found;
					lock (State.Lock)
						found = Rows(store, name, out _).Where(t => Overlaps(t, range)).OrderByDescending(t => t.StartTime).ToList();
					if (request.InfoFieldsFilter?.Count > 0)
						found.ForEach(t => t.InfoFields.RemoveAll(f => !request.InfoFieldsFilter.Contains(f.Name)));
					return new TimePeriodRequestResponse(request.RequestId, request.MaxResults > 0 ? found.Take(request.MaxResults).ToList() : found, store, name, i, false, "", request.QueryTotalCount ? found.Count : 0);
				}
				catch (FaultException ex)
				{
					return new TimePeriodRequestResponse(request.RequestId, new List<TimePeriod>(), store, name, i, false, ex.Message);
				}
			}).ToList();
			if (answers.Count == 0)
				answers.Add(new TimePeriodRequestResponse(request.RequestId, new List<TimePeriod>(), null, null));
			answers[answers.Count - 1].Final = true;
			return answers;
		}
	}
}
