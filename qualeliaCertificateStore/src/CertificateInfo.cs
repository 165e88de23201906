/*
 * Provides two ICertificateInfo implementations and a display-name value type. CertificateInfo
 * keeps its thumbprint itself. CertificateInfoForwarder reads and writes the thumbprint through
 * callbacks, so the value lives in another object, and it evaluates the display name on every
 * read.
 */
using System;

namespace qualelia.CertificateStore
{
	/// <summary>
	///  A class for containing additional data regarding a certificate assigned to a client or server
	/// </summary>
	public class CertificateInfo : ICertificateInfo
	{
		/// <summary>
		/// The requirements and display name are fixed at construction; only Thumbprint can change
		/// later.
		/// </summary>
		public CertificateInfo(CertificateRequirement req, string displName)
		{
			CertificateRequirements = req;
			DisplayName = displName;
		}
		public string Thumbprint { get; set; }
		public CertificateRequirement CertificateRequirements { get; }
		public string DisplayName { get; }
	}

	/// <summary>
	/// Two instances are equal when IsId and Name both match, with Name compared ordinally.
	/// </summary>
	public class CertificateInfoDisplayName : IEquatable<CertificateInfoDisplayName>
	{
		public string Name;
		public bool IsId;
		public CertificateInfoDisplayName() : this(string.Empty, false) {}
		public CertificateInfoDisplayName(string name, bool bIsId = false)
		{
			Name = name;
			IsId = bIsId;
		}
		
		public bool Equals(CertificateInfoDisplayName other)
		{
			if (other == null) return false;
			if (IsId != other.IsId) return false;
			return string.Equals(Name, other.Name);
		}
		
		public override bool Equals(object obj)
		{
			return Equals(obj as CertificateInfoDisplayName);
		}
		
		public override int GetHashCode()
		{
			// Combines the Name and IsId hashes by multiply-and-xor, so it uses the same two
			// fields as Equals.
			return (unchecked((int)2166136261 * 16777619) ^ Name.GetHashCode()) * 16777619 ^ IsId.GetHashCode();
		}
	}

	/// <summary>
	///  A class for containing additional data regarding a certificate assigned to a client or server
	/// </summary>
	public class CertificateInfoForwarder : ICertificateInfo
	{
		private readonly Func<string> getThumbprint;
		private readonly Action<string> setThumbprint;
		private readonly Func<string> displayName;

		public CertificateInfoForwarder(Func<string> getThumbprint, 
										Action<string> setThumbprint, 
										CertificateRequirement certificateRequirements, 
										Func<string> displayNameForwarder)
		{
			this.getThumbprint = getThumbprint;
			this.setThumbprint = setThumbprint;
			CertificateRequirements = certificateRequirements;
			displayName = displayNameForwarder;
		}

		/// <summary>
		/// Captures a fixed display name in a lambda.
		/// </summary>
		public CertificateInfoForwarder(Func<string> getThumbprint, 
										Action<string> setThumbprint, 
										CertificateRequirement certificateRequirements, 
										string displayName)
			: this(getThumbprint, setThumbprint, certificateRequirements, () => displayName) 
		{ }

		/// <summary>
		/// Reads displayNode.DisplayName on each access, so changes to the node show through.
		/// </summary>
		public CertificateInfoForwarder(Func<string> getThumbprint, 
										Action<string> setThumbprint, 
										CertificateRequirement certificateRequirements, 
										ICertificateInfoDisplayNode displayNode) 
			: this(getThumbprint, setThumbprint, certificateRequirements, () => displayNode.DisplayName) 
		{ }

		/// <summary>
		/// Both accessors call the supplied delegates directly; nothing is cached here.
		/// </summary>
		public string Thumbprint { get { return getThumbprint(); } set { setThumbprint(value); } }
		public CertificateRequirement CertificateRequirements { get; }
		public string DisplayName { get { return displayName(); } }
		
	} // class

} // namespace
