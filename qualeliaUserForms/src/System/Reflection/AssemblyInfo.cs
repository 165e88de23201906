using System.Reflection;

namespace System.Reflection
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    internal sealed class AssemblyCommitDateAttribute : Attribute
    {
        public string CommitDate { get; }

        public AssemblyCommitDateAttribute(string commitDate)
        {
            CommitDate = commitDate;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = true)]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    internal sealed class AssemblyCommitHashAttribute : Attribute
    {
        public string CommitHash { get; }

        public AssemblyCommitHashAttribute(string commitHash)
        {
            CommitHash = commitHash;
        }
    }
}
