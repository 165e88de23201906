using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace qualelia.HD.Common
{
    /// <summary>
    /// Class SlimEventWriterSignal.
    /// </summary>
    [DataContract]
    public class SlimEventWriterSignal : HdWriterSignal
    {
        /// <summary>
        /// The name
        /// </summary>
        [DataMember]
        public string Name;
        /// <summary>
        /// The text fields
        /// </summary>
        [DataMember]
        public string[] TextFields;
        /// <summary>
        /// The float fields
        /// </summary>
        [DataMember]
        public string[] FloatFields;
        /// <summary>
        /// The BLOB fields
        /// </summary>
        [DataMember]
        public string[] BlobFields;

        /// <summary>
        /// Initializes a new instance of the <see cref="SlimEventWriterSignal"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        public SlimEventWriterSignal(string id, string name) : base(id)
        {
            // Name is not null-checked here; IsValid rejects null, and Equals dereferences it.
            Name = name;
            TextFields = new string[0];
            FloatFields = new string[0];
            BlobFields = new string[0];
        }

        /// <summary>
        /// Gets the type logical.
        /// </summary>
        /// <value>The type logical.</value>
        public override LogicalType TypeLogical
        {
            get { return LogicalType.Event; }
        }

        /// <summary>
        /// Gets the length of the text field.
        /// </summary>
        /// <value>The length of the text field.</value>
        public int TextFieldLength => TextFields == null ? 0 : TextFields.Length;

        /// <summary>
        /// Gets the length of the float field.
        /// </summary>
        /// <value>The length of the float field.</value>
        public int FloatFieldLength => FloatFields == null ? 0 : FloatFields.Length;

        /// <summary>
        /// Gets the length of the BLOB field.
        /// </summary>
        /// <value>The length of the BLOB field.</value>
        public int BlobFieldLength => BlobFields == null ? 0 : BlobFields.Length;
        /// <summary>
        /// determines if a writer signal is valid (not corrupt)
        /// </summary>
        /// <returns>true if signal is valid</returns>
        public override bool IsValid()
        {
            if (!base.IsValid())
                return false;

            if (Name == null)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="a">The a.</param>
        /// <param name="b">The b.</param>
        /// <returns><c>true</c> if the specified objects are equal; otherwise, <c>false</c>.</returns>
        private static bool Equals(string[] a, string[] b)
        {
            // This compares only up to a's length and treats null as equal to anything, so Equals
            // checks the lengths first.
            if (a != null && b != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] != b[i])
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object is equal to the current
        /// object; otherwise, <c>false</c>.</returns>
        public override bool Equals(HdWriterSignal other)
        {
            if (ReferenceEquals(this, other))
                return true;

            SlimEventWriterSignal otherT = other as SlimEventWriterSignal;
            if (otherT == null)
                return false;

            // Calls Name.Equals directly, so this throws when this signal's Name is null.
            if (!Name.Equals(otherT.Name))
                return false;

            if (TextFieldLength != otherT.TextFieldLength
                || FloatFieldLength != otherT.FloatFieldLength
                || BlobFieldLength != otherT.BlobFieldLength)
                return false;

            if (!Equals(TextFields, otherT.TextFields))
                return false;

            if (!Equals(FloatFields, otherT.FloatFields))
                return false;

            if (!Equals(BlobFields, otherT.BlobFields))
                return false;


            return base.Equals(other);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            const long FnvPrime = 16777619;
            // Same FNV-style mixing as in EventWriterSignal, over the slim set of fields.
            long hash = base.GetHashCode();
            hash = unchecked((hash * FnvPrime) ^ (Name == null ? 0 : Name.GetHashCode()));

            hash = unchecked((hash * FnvPrime) ^ TextFieldLength);
            hash = unchecked((hash * FnvPrime) ^ FloatFieldLength);
            hash = unchecked((hash * FnvPrime) ^ BlobFieldLength);

            hash = unchecked((hash * FnvPrime) ^ GetHashCode(TextFields));
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(FloatFields));
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(BlobFields));

            return unchecked((int)hash);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <param name="l">The l.</param>
        /// <returns>int.</returns>
        private int GetHashCode(IEnumerable<string> l)
        {
            if (l == null)
                return 0;

            const long FnvPrime = 16777619;
            // FNV offset basis cast to int, so the running value starts out negative.
            long hash = unchecked((int)0x811c9dc5);

            foreach (String s in l)
            {
                hash = unchecked((hash * FnvPrime) ^ (s != null ? s.GetHashCode() : 0));
            }
            return unchecked((int)hash);
        }
    }
}
