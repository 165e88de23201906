/*
 * Holds the four descriptive texts of a signal (name, two comments and unit) as a serializable
 * value with value equality and ordering. Only the private fields carry DataMember, so they are
 * what gets serialized. The properties read and write those fields directly, and equality,
 * hashing, comparison and the == and != operators all work on the same fields.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSegmentText: IEquatable<HdSegmentText>, IComparable<HdSegmentText>
    {
        [DataMember]
        private string name, comment1, comment2, unit;

        /// <summary>
        /// Shared instance whose fields are empty strings, not null, so GetHashCode and CompareTo
        /// can call into each field without failing.
        /// </summary>
        public readonly static HdSegmentText Empty = new HdSegmentText("", "", "", "");

        #region Constructors
        public HdSegmentText(string name, string comment1="", string comment2="", string unit="")
        {
            this.name = name;
            this.comment1 = comment1;
            this.comment2 = comment2;
            this.unit = unit;
        }

        public HdSegmentText(HdSegmentText other)
        {
            this.name = other.Name;
            this.comment1 = other.Comment1;
            this.comment2 = other.Comment2;
            this.unit = other.Unit;
        }

        /// <summary>
        /// Leaves all four fields null; GetHashCode and CompareTo call methods on the fields, so
        /// those need the fields set first.
        /// </summary>
        public HdSegmentText()
        { }
        #endregion

        #region Public properties
        /// <summary>
        /// Signal name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Signal comment 1
        /// </summary>
        public string Comment1
        {
            get { return comment1; }
            set { comment1 = value; }
        }
        /// <summary>
        /// Signal comment 2
        /// </summary>
        public string Comment2
        {
            get { return comment2; }
            set { comment2 = value; }
        }
        /// <summary>
        /// Signal unit 
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        #endregion

        #region Public methods
        public override int GetHashCode()
        {
            // Unit is left out of the hash; Equals also requires equal units, so equal objects
            // still hash alike.
            return name.GetHashCode() + comment1.GetHashCode() + comment2.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as HdSegmentText);
        }
        public bool Equals(HdSegmentText other)
        {
            // The cast to object keeps the null test away from the overloaded == below, which
            // itself calls Equals.
            return (object)other != null &&
                other.name == this.name &&
                other.comment1 == this.comment1 &&
                other.comment2 == this.comment2 &&
                other.unit == this.unit;
        }
        public int CompareTo(HdSegmentText other)
        {
            // A null argument sorts before any instance. Otherwise the fields are compared in the
            // order name, comment1, comment2, unit with the culture-sensitive string CompareTo,
            // and the first non-zero result decides.
            if ((object)other == null) return 1;
            int i = name.CompareTo(other.name);
            if (i != 0) return i;
            i = comment1.CompareTo(other.comment1);
            if (i != 0) return i;
            i = comment2.CompareTo(other.comment2);
            if (i != 0) return i;
            i = unit.CompareTo(other.unit);
            return i;
        }

        public static bool operator ==(HdSegmentText t1, HdSegmentText t2)
        {
            // ReferenceEquals covers two nulls and the same instance; a null t1 with a non-null t2
            // gives false without calling Equals.
            return System.Object.ReferenceEquals(t1, t2) || ((object)t1 != null && t1.Equals(t2));
        }

        public static bool operator !=(HdSegmentText t1, HdSegmentText t2)
        {
            return !(t1 == t2);
        }

        #endregion
    }
}
