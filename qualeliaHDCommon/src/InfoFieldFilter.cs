/*
 * Pairs an info field name with a value; equality and the hash both use Name and Value, so equal
 * filters match as set or dictionary keys.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Keeps only events whose info field Name holds Value.
	/// </summary>
	[DataContract]
	public class InfoFieldFilter : IEquatable<InfoFieldFilter>
	{
		[DataMember]
		public string Name;
		[DataMember]
		public string Value;

		public InfoFieldFilter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public bool Equals(InfoFieldFilter other)
		{
			// Null fields compare equal to null fields, since string == treats two nulls as equal.
			return other != null && Name == other.Name && Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as InfoFieldFilter);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Name, Value);
		}
	}
}
