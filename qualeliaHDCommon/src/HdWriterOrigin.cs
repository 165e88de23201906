using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Who writes: a client id, new for each writing program instance, the program's name and the
	/// computer it runs on.
	/// </summary>
	[DataContract]
	public class HdWriterOrigin : IEquatable<HdWriterOrigin>
	{
		[DataMember]
		public Guid ClientId;
		[DataMember]
		public string Name;
		[DataMember]
		public string Host;

		public HdWriterOrigin(Guid clientId, string name)
		{
			ClientId = clientId;
			Name = name;
			Host = Environment.MachineName;
		}

		public bool Equals(HdWriterOrigin other)
		{
			return other != null && ClientId == other.ClientId && Name == other.Name;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as HdWriterOrigin);
		}

		public override int GetHashCode()
		{
			return ClientId.GetHashCode();
		}
	}
}
