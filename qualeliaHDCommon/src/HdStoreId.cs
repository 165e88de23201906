using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Names a store: the server it runs on and its name there.
	/// </summary>
	[DataContract]
	public class HdStoreId
	{
		[DataMember]
		public string ServerHost;
		[DataMember]
		public int ServerPort;
		[DataMember]
		public string StoreName;

		/// <summary>
		/// Names no store: no host, port -1, no name.
		/// </summary>
		public static HdStoreId Invalid
		{
			get { return new HdStoreId(string.Empty, -1, string.Empty); }
		}

		public HdStoreId(string serverHost, int serverPort, string storeName)
		{
			ServerHost = serverHost;
			ServerPort = serverPort;
			StoreName = storeName;
		}

		public HdStoreId(HdStoreId other)
			: this(other.ServerHost, other.ServerPort, other.StoreName)
		{
		}
	}
}
