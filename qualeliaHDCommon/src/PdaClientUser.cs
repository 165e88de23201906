using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// A user of the HD client programs, as the server keeps it: the rights it holds on the server
	/// as a whole and, per store right, the stores it covers. The administrator holds every right.
	/// </summary>
	[DataContract]
	[KnownType(typeof(PdaClientADUser))]
	[KnownType(typeof(PdaClientADFinalUser))]
	public class PdaClientUser : HdUser
	{
		/// <summary>
		/// Rights on the server as a whole; a user holds any combination of them.
		/// </summary>
		[Flags]
		public enum ServerFlags
		{
			None = 0,
			View = 0x1,
			SystemStatus = 0x2,
			Backup = 0x4,
			AllowChangeSettings = 0x8,
			ChangeSettings = AllowChangeSettings,
			Configuration = 0x10,
			ConfigAdmin = 0x20,
			ServiceControl = 0x40,
			RenameObjects = 0x80,
			Terminalservice = 0x100,
			Administrator = 0x200,
		}

		/// <summary>
		/// Rights on stores; StoreRights holds one entry per right, at the index of its value.
		/// </summary>
		public enum StoreFlags
		{
			View = 0,
			Write = 1,
			ModStore = 2,
		}

		/// <summary>
		/// One store right and the stores it covers: all stores, or only the names in
		/// AllowedStores. A name "store\time period" covers one time period of a store.
		/// </summary>
		[DataContract]
		public class HdStoreRight
		{
			public enum StoreRightRange
			{
				RestrictedToSelectedStores = 0,
				AllStores = 1,
			}

			[DataMember]
			public StoreFlags StoreRight;
			[DataMember]
			public StoreRightRange StoreRange;
			[DataMember]
			public List<string> AllowedStores;

			public HdStoreRight(StoreFlags storeRight)
			{
				StoreRight = storeRight;
				StoreRange = StoreRightRange.RestrictedToSelectedStores;
				AllowedStores = new List<string>();
			}

			public bool Covers(string storeName, string timePeriodName)
			{
				return StoreRange == StoreRightRange.AllStores || AllowedStores.Contains(storeName) ||
				       (!string.IsNullOrEmpty(timePeriodName) && AllowedStores.Contains(storeName + "\\" + timePeriodName));
			}
		}

		[DataMember]
		private bool isAdmin;
		[DataMember]
		private ServerFlags serverRights;
		[DataMember]
		private HdStoreRight[] storeRights;

		/// <summary>
		/// A new user holds no right; each store right starts restricted to no store.
		/// </summary>
		public PdaClientUser(string userName)
			: base(userName)
		{
			serverRights = ServerFlags.None;
			storeRights = new HdStoreRight[Enum.GetValues(typeof(StoreFlags)).Length];
			for (int i = 0; i < storeRights.Length; i++)
				storeRights[i] = new HdStoreRight((StoreFlags)i);
		}

		public bool IsAdmin
		{
			get { return isAdmin; }
			set { isAdmin = value; }
		}

		public ServerFlags ServerRights
		{
			get { return serverRights; }
			set { serverRights = value; }
		}

		public HdStoreRight[] StoreRights
		{
			get { return storeRights; }
		}

		/// <summary>
		/// True when the user holds every one of the given server rights.
		/// </summary>
		public bool HasRight(ServerFlags rights)
		{
			return isAdmin || (serverRights & rights) == rights;
		}

		/// <summary>
		/// True when the store right covers the store, or the named time period of it.
		/// </summary>
		public bool HasRight(StoreFlags right, string storeName, string timePeriodName = null)
		{
			return isAdmin || storeRights[(int)right].Covers(storeName, timePeriodName);
		}
	}
}
