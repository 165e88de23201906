/*
 * Two assembly-level attributes, declared in System.Reflection, that store a commit date and a
 * commit hash string as given, readable through get-only properties.
 */
using System;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace System.Reflection
{
    [AttributeUsage(AttributeTargets.Assembly)]
    [Obfuscation]
    internal sealed class AssemblyCommitDateAttribute : Attribute
    {
        /// <summary>
        /// The date is kept as a string, with no parsing.
        /// </summary>
        public AssemblyCommitDateAttribute(string commitDate)
        {
            this.CommitDate = commitDate;
        }

        public string CommitDate { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    [Obfuscation]
    internal sealed class AssemblyCommitHashAttribute : Attribute
    {
        public AssemblyCommitHashAttribute(string commitHash)
        {
            this.CommitHash = commitHash;
        }

        public string CommitHash { get; }
    }
}
