// Stand-in for the HD server's reader service ("HdReaderService", IHdReaderContract), the session
// of the HD client's user connection, and for the user part (IHdUserContract) it shares with the
// writer service: log-in against the stand-in's users (Users.xml; a wrong name or password is a
// fault), user administration by an administrator (users with their rights, directory users and
// groups, the directory settings in ADConnection.xml), the stores and the signals written to them
// (answered as the info service does), the program's challenge/answer, time period queries
// (answered from the rows TimePeriodService keeps), transfers and notifications.
// Refused: signal data requests (written data is kept, not read back here), licences (none),
// log-in of directory users (the stand-in asks no directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using qualelia.HD.Common;

namespace HdServer
{
	/// <summary>
	/// The user operations of a session: who is logged in and the changes to the users.
	/// </summary>
	internal abstract class UserService<T> : SessionService<T> where T : class, IHdSessionCallback
	{
		/// <summary>
		/// The session that edits the users, between StartEditUser and StopEditUser.
		/// </summary>
		private static Session editor;

		/// <summary>
		/// Passwords are kept as SHA-256 (base 64); no password is kept as "".
		/// </summary>
		private static string Hash(string password) => string.IsNullOrEmpty(password) ? "" : Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(password)));

		private static StoredUser Find(string userName)
		{
			lock (State.Lock)
				return State.Users.FirstOrDefault(u => u.Name == userName);
		}

		/// <summary>
		/// The local user of that name and password; null if there is none.
		/// </summary>
		internal static StoredUser Check(string userName, string password)
		{
			var user = Find(userName);
			return user != null && !(user.User is PdaClientADUser) && user.Password == Hash(password) ? user : null;
		}

		/// <summary>
		/// The stand-in keeps no rights of later user versions (only whether a user is admin).
		/// </summary>
		public int GetUserVersion(HdUserType type) => 0;

		/// <summary>
		/// User administration is always in force: a client logs in as one of the users.
		/// </summary>
		public bool IsAdminActive() => true;

		public void LoginUser(HdUserType type, string userName, string password)
		{
			var user = Check(userName, password);
			if (user == null)
				throw new FaultException("Unknown user or wrong password: " + userName);
			var info = session.Info;
			lock (State.Lock)
			{
				session.User = user;
				session.Info = new HdReaderInfo(info.Source, info.Version, info.IpAddress, info.Ipv4Address, user.Name, info.StampConnect, info.Type);
			}
			State.Log(HdValidationType.Info, "User " + user.Name + " logged in from " + info.Source);
			State.Send<IHdInfoCallback>(c => c.UpdateReaders());
		}

		public bool VerifyUser(HdUserType type, string userName, string password) => Check(userName, password) != null;

		/// <summary>
		/// The user as the program reads it: an admin holds every server right and each store right
		/// on all stores, other users the rights last given to them.
		/// </summary>
		private static PdaClientUser ClientUser(StoredUser user)
		{
			if (!user.Admin)
				return user.User ?? new PdaClientUser(user.Name);
			var client = new PdaClientUser(user.Name) { IsAdmin = true };
			client.ServerRights = ((PdaClientUser.ServerFlags[])Enum.GetValues(typeof(PdaClientUser.ServerFlags))).Aggregate((a, b) => a | b);
			foreach (var right in client.StoreRights)
				right.StoreRange = PdaClientUser.HdStoreRight.StoreRightRange.AllStores;
			return client;
		}

		public HdUser GetCurrentUser() => session.User == null ? null : ClientUser(session.User);

		/// <summary>
		/// The local users; GetADUserList lists the directory users and groups.
		/// </summary>
		public HdUser[] GetUsers(HdUserType type)
		{
			lock (State.Lock)
				return State.Users.Where(u => !(u.User is PdaClientADUser)).Select(u => (HdUser)ClientUser(u)).ToArray();
		}

		public List<PdaClientADUser> GetADUserList()
		{
			lock (State.Lock)
				return State.Users.Select(u => u.User).OfType<PdaClientADUser>().ToList();
		}

		/// <summary>
		/// Only a user with the Administrator right may edit the users, one session at a time.
		/// </summary>
		public bool StartEditUser()
		{
			lock (State.Lock)
			{
				if (session.User == null || !ClientUser(session.User).HasRight(PdaClientUser.ServerFlags.Administrator) || (editor != null && editor != session && State.Sessions.Contains(editor)))
					return false;
				editor = session;
				return true;
			}
		}

		/// <summary>
		/// Mode 0 adds the user (a directory user or group without password) with its rights, 1
		/// keeps its rights (but for admin, who holds all), 2 removes it, 3 sets its password; the
		/// users are saved at once. A user is known by its encoded name.
		/// </summary>
		public void EditUser(HdUserEditCommand cmd)
		{
			string key = cmd.User?.GetEncodedName(), name = cmd.User?.UserName;
			var rights = cmd.User as PdaClientUser;
			if (rights != null)
				rights.IsAdmin = false;
			lock (State.Lock)
			{
				if (editor != session)
					throw new FaultException("Users are edited after StartEditUser");
				var user = State.Users.FirstOrDefault(u => u.Name == key);
				if (cmd.Mode == 0 ? user != null || string.IsNullOrEmpty(name) : user == null)
					throw new FaultException((user != null ? "The user exists: " : "Unknown user: ") + name);
				if (cmd.Mode == 0)
					State.Users.Add(new StoredUser { Name = key, Password = rights is PdaClientADUser ? "" : Hash(cmd.Password), User = rights });
				else if (cmd.Mode == 1)
					user.User = rights;
				else if (cmd.Mode == 2)
					State.Users.Remove(user);
				else if (cmd.Mode == 3)
					user.Password = Hash(cmd.Password);
				State.Save("Users", State.Users);
			}
			State.Log(HdValidationType.Info, "User " + name + (cmd.Mode == 0 ? " added" : cmd.Mode == 2 ? " removed" : cmd.Mode == 3 ? ": password changed" : " changed") + " by " + session.User.Name);
		}

		/// <summary>
		/// The directory settings as last set (ADConnection.xml of the data folder, the password
		/// obfuscated as ADConnectionConfig keeps it); at first the connected domain.
		/// </summary>
		public ADConnectionConfig GetADConnectionConfig()
		{
			string file = Path.Combine(State.DataDir, "ADConnection.xml");
			lock (State.Lock)
				return File.Exists(file) ? State.ReadXml<ADConnectionConfig>(file) : new ADConnectionConfig();
		}

		public void SetADConnectionConfig(ADConnectionConfig config)
		{
			lock (State.Lock)
			{
				if (editor != session)
					throw new FaultException("The directory settings are changed after StartEditUser");
				State.Save("ADConnection", config);
			}
			State.Log(HdValidationType.Info, "Directory settings changed by " + session.User.Name);
		}

		public void StopEditUser()
		{
			lock (State.Lock)
			{
				if (editor == session)
					editor = null;
			}
		}

		/// <summary>
		/// Reads the users again from Users.xml of the data folder (the stand-in keeps its users
		/// there, whatever path the client names).
		/// </summary>
		public void ReloadUsers(HdUserType type, string path)
		{
			lock (State.Lock)
				State.Users = State.ReadXml<List<StoredUser>>(System.IO.Path.Combine(State.DataDir, "Users.xml"));
		}
	}

	// Under Mono the reason of a FaultException reaches the client only with exception details.
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
	internal class ReaderService : UserService<IHdReaderCallback>, IHdReaderContract
	{
		/// <summary>
		/// Answers the signal, segment and notification calls as the info service does.
		/// </summary>
		private static readonly InfoService info = new InfoService();
		private byte[] challenge;

		/// <summary>
		/// The handshake of the program with the HD client: no data gives a fresh challenge, an
		/// answer gives one byte, 1 if it is the SHA-256 of the challenge.
		/// </summary>
		public byte[] Authenticate(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				challenge = new byte[32];
				using (var random = RandomNumberGenerator.Create())
					random.GetBytes(challenge);
				return (byte[])challenge.Clone();
			}
			using (var sha = SHA256.Create())
				return new[] { (byte)(challenge != null && sha.ComputeHash(challenge).SequenceEqual(data) ? 1 : 0) };
		}

		/// <summary>
		/// A time period query is answered at once through the callback; no query stays open, so
		/// a cancel has nothing to end. Other requests are refused.
		/// </summary>
		public void Request(HdReaderRequest request)
		{
			if (request is TimePeriodQueryRequest query)
				TimePeriodService.Answer(query).ForEach(Callback.Response);
			else if (!(request is TimePeriodCancelRequest))
				throw new FaultException("The HD server stand-in does not read signal data back");
		}

		/// <summary>
		/// The reader serves directory users besides the features all sessions serve.
		/// </summary>
		public override List<string> GetSupportedFeatures(List<string> clientFeatures)
		{
			return base.GetSupportedFeatures(clientFeatures).Concat(clientFeatures.Where(f => f.Split(':')[0] == ReaderFeature.ADUsers.Tag)).ToList();
		}

		public List<MultiEventQuery> GetQueries()
		{
			lock (State.Lock)
				return State.Queries.ToList();
		}

		public KeyValuePair<bool, byte> ReadLicense(int license) => new KeyValuePair<bool, byte>(false, 0);

		public bool AcquireLicense(int license) => false;

		public void ReleaseLicense(int license)
		{
		}

		public List<HdReaderStore> GetSignals() => info.GetSignals();

		public HdReaderStore GetStoreSignals(string storeName, int maxSignals) => info.GetStoreSignals(storeName, maxSignals);

		public IEnumerable<HdReaderSignal> GetStoreSignalsChunks(string storeName, int startIndex, int maxSignals) => info.GetStoreSignalsChunks(storeName, startIndex, maxSignals);

		public List<string> GetStoreNames(bool online, bool diagnostic, bool mounted) => info.GetStoreNames(online, diagnostic, mounted);

		public HdReaderStore GetSignalsAt(UncPath uncPath) => info.GetSignalsAt(uncPath);

		public List<EventNoteConfig> GetNoteSignals() => info.GetNoteSignals();

		public string GetNewNoteSignalId(string storeName) => info.GetNewNoteSignalId(storeName);

		public List<EventConfig> GetEventSignals() => info.GetEventSignals();

		public HdSegmentInfo GetSegmentFirst(HdSegmentRequest request) => info.GetSegmentFirst(request);

		public HdSegmentInfo GetSegmentLast(HdSegmentRequest request) => info.GetSegmentLast(request);

		public List<HdSegmentInfo> GetSegmentRange(HdSegmentRequest request) => info.GetSegmentRange(request);

		public HdSegmentFileInfo GetFileInfo(UncPath storePath, long segmentId) => info.GetFileInfo(storePath, segmentId);

		public void NotifyClients(HdNotification notification) => info.NotifyClients(notification);
	}
}
