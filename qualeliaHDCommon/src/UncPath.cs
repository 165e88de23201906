using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// store all client dir and credential paths in their own class.
    /// if UserName is empty a default windows login without credential check should be done.
    /// if Password is empty, there is no password protection and UserName is required.
    /// </summary>
    [DataContract]
    public class UncPath : IEquatable<UncPath>
    {
        /// <summary>
        /// Fields are serialized directly, so deserialization bypasses the property setters: stored
        /// values are not trimmed and can be null, which is why later members guard with ?? "".
        /// </summary>
        [DataMember(Name="Dir")]
        private string dir;

        [DataMember(Name = "User")]
        private string user;

        [DataMember(Name = "Pass")]
        private string pass;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dir">the directory as UNC path</param>
        public UncPath(string dir)
        {
            Dir = dir;
            User = "";
            Pass = "";
        }

        public UncPath(UncPath copy)
        {
            if (copy == null)
            {
                // A null source yields a path with empty Dir, User and Pass.
                copy = new UncPath("");
            }
            Dir = copy.Dir;
            User = copy.User;
            Pass = copy.Pass;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="dir">dir name in UNC</param>
        /// <param name="user">user name for the dir</param>
        /// <param name="pass">pass for the dir</param>
        public UncPath(string dir, string user, string pass)
        {
            Dir = dir;
            User = user;
            Pass = pass;
        }

        /// <summary>
        /// get/set dir property
        /// Trims also trailing back slashes
        /// </summary>
        public string Dir 
        { 
            get { return dir; }
            set
            {
                dir = value ?? "";
                // Strips any run of trailing spaces and backslashes, e.g. @"\\srv\share\ " becomes
                // @"\\srv\share". A value made only of backslashes becomes empty.
                dir = dir.TrimEnd(' ', '\\');
            }
        }


        /// <summary>
        /// get/set user name
        /// </summary>
        public string User 
        { 
            get { return user; }
            set { user = value ?? ""; }
        }


        /// <summary>
        /// get / set password
        /// </summary>
        public string Pass
        { 
            get { return pass; }
            set { pass = value ?? ""; }
        }

        /// <summary>
        /// convert to lower-case-invariant
        /// </summary>
        public void ToLowerInvariant()
        {
            // Pass is left untouched. Equals compares case-sensitively, so call this on both sides
            // to compare Dir and User without regard to case.
            dir = dir?.ToLowerInvariant() ?? "";
            user = user?.ToLowerInvariant() ?? "";
        }

        /// <summary>
        /// IEquitable interface
        /// </summary>
        /// <param name="other">other UncPath to compare to</param>
        /// <returns>iff both objects have the same contents true,else false</returns>
        public bool Equals(UncPath other)
        {
            if (other != null)
            {
                // Ordinal, case-sensitive comparison: @"\\Srv" and @"\\srv" differ.
                if ((Dir ?? "").Equals(other.Dir))
                {
                    if ((User ?? "").Equals(other.User))
                    {
                        return (Pass ?? "").Equals(other.Pass);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// hash code
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Pass is left out, so paths differing only by password share a hash. Equal objects
            // still always hash alike.
            return Dir.GetHashCode() + User.GetHashCode();
        }

        /// <summary>
        /// base Equals override
        /// </summary>
        /// <param name="obj">object to compare to</param>
        /// <returns>true iff both objects have the same contents</returns>
        public override bool Equals(object obj)
        {
            // Objects of any other type become null and compare false.
            return Equals(obj as UncPath);
        }

        /// <summary>
        /// == operator
        /// </summary>
        /// <param name="a">first UncPath</param>
        /// <param name="b">second UncPath</param>
        /// <returns>true if both objects are the same or both null</returns>
        public static bool operator ==(UncPath a, UncPath b)
        {
            // Uses 'is null' rather than == to avoid recursing into this operator.
            if (a is null)
                return b is null;
            return a.Equals(b);
        }

        /// <param name="a">first UncPath</param>
        /// <param name="b">second UncPath</param>
        /// <returns>!(a==b)</returns>
        public static bool operator !=(UncPath a, UncPath b)
        {
            return !(a == b);
        }

    }
}
