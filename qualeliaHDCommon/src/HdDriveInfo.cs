/*
 * Holds a drive's root path and type; the private fields are data members, so data contract
 * serialization carries them though the properties are read-only.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Security.Permissions;

namespace qualelia.HD.Common
{
	[DataContract]
	public class HdDriveInfo
	{
		[DataMember]
		string root;
		[DataMember]
		DriveType type;

		public HdDriveInfo(string root, DriveType type)
		{
			this.root = root;
			this.type = type;
		}

		public string Root
		{
			get { return root; }
		}

		public DriveType Type
		{
			get { return type; }
		}
	}
}
