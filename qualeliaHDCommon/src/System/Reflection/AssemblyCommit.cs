#pragma warning disable 1591

namespace System.Reflection
{
	/// <summary>
	/// Marks the assembly with a commit hash string, readable through reflection.
	/// </summary>
	[global::System.AttributeUsage(global::System.AttributeTargets.Assembly)]
	[Obfuscation]
	internal sealed class AssemblyCommitHashAttribute : global::System.Attribute
	{
		public string CommitHash { get; }

		public AssemblyCommitHashAttribute(string commitHash)
		{
			CommitHash = commitHash;
		}
	}

	/// <summary>
	/// Same as above, for the commit date, which is stored as plain text.
	/// </summary>
	[global::System.AttributeUsage(global::System.AttributeTargets.Assembly)]
	[Obfuscation]
	internal sealed class AssemblyCommitDateAttribute : global::System.Attribute
	{
		public string CommitDate { get; }

		public AssemblyCommitDateAttribute(string commitDate)
		{
			CommitDate = commitDate;
		}
	}
}
