using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Base of the class-style enumerations (LogicalType, DataTypeX ...): each value is an instance
	/// holding its index. Values compare by type and index, so an instance made by an int cast or
	/// by deserialization equals the static member with the same index.
	/// </summary>
	[DataContract]
	public abstract class Enumeration : IEquatable<Enumeration>
	{
		[DataMember]
		protected int index;

		public static explicit operator int(Enumeration value)
		{
			return value.index;
		}

		public bool Equals(Enumeration other)
		{
			return !ReferenceEquals(other, null) && other.GetType() == GetType() && other.index == index;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Enumeration);
		}

		public override int GetHashCode()
		{
			return index;
		}

		public static bool operator ==(Enumeration a, Enumeration b)
		{
			if (ReferenceEquals(a, b))
				return true;
			return !ReferenceEquals(a, null) && a.Equals(b);
		}

		public static bool operator !=(Enumeration a, Enumeration b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return index.ToString();
		}
	}
}
