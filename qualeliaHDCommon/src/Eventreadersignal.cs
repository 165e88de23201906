/*
 * Models event signals in two forms: plain event signals, whose folder chain comes from their own
 * "MOD" info strings, and dynamic event signals, which belong to a parent folder object and fall
 * back to it for any info key they lack. Both expose the text, priority, format and field name and
 * format arrays given at construction. Both report their folder position from the first "MODPOS"
 * integer, or -1. The cached folder list and ParentFolder are not DataMembers and do not travel
 * with a serialized signal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using qualelia.HD.Common.Properties;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Event signal whose folder hierarchy is encoded in its info strings and whose notes are
    /// recognized by an id prefix.
    /// </summary>
    [DataContract]
    public class EventReaderSignal : HdReaderSignal, IEventReaderSignal, IComparableEventSignal
    {
        [DataMember]
        private HdSegmentText text;

        [DataMember]
        private String priority, format;

        [DataMember]
        private string[] textFields, floatFields, floatFormats, blobFields;

        /// <summary>
        /// Starts null, including after deserialization, and is filled from the info strings on
        /// first access to Folders.
        /// </summary>
        private List<string> folders;

        public EventReaderSignal(string id, HdSegmentText text, string priority, string format,
            string[] textFields, string[] floatFields, string[] floatFormats, string[] blobFields,
            bool active, bool lastConfigured, bool attached)
            : base(id, active, lastConfigured, attached)
        {
            this.text = text;
            this.priority = priority;
            this.format = format;
            this.textFields = textFields;
            this.floatFields = floatFields;
            this.floatFormats = floatFormats;
            // Keeps only non-empty blob field names, dropping null and "" entries; Array.FindAll
            // throws on a null array, so blobFields must be non-null.
            this.blobFields = Array.FindAll(blobFields, s => !String.IsNullOrEmpty(s));
        }

        public override LogicalType Type
        {
            get
            {
                return LogicalType.Event;
            }
        }

        public string[] BlobFields
        {
            get
            {
                return this.blobFields;
            }
        }

        public override HdSegmentText Text
        {
            get
            {
                return this.text;
            }
        }

        public String Priority
        {
            get
            {
                return this.priority;
            }
        }

        public String Format
        {
            get
            {
                return this.format;
            }
        }

        public String[] TextFields
        {
            get
            {
                return this.textFields;
            }
        }

        public String[] FloatFields
        {
            get
            {
                return this.floatFields;
            }
        }

        public String[] FloatFormats
        {
            get
            {
                return this.floatFormats;
            }
        }

        public List<string> Folders
        {
            get
            {
                // Reads the "MOD" info strings once; a missing key becomes an empty list, which is
                // cached as well, so later info changes are not picked up.
                if (this.folders == null)
                {
                    var f = GetInfoStrings("MOD");
                    this.folders = f ?? new List<string>();
                }
                return this.folders;
            }

        }

        /// <summary>
        /// Strips everything up to and including the character after the first dot. For example,
        /// "3. Motors" has p = 1, so 3 characters go and "Motors" remains. With no dot, or a dot in
        /// the last two positions such as "3.x", the name comes back unchanged.
        /// </summary>
        protected static string RemoveClassIndex(string name)
        {
            int p = name.IndexOf('.');
            if (p >= 0 && (p + 2) < name.Length)
                return name.Remove(0, p + 2);
            else
                return name;
        }

        // point towards the lowest subfolder, not including top level folder
        public String Folder
        {
            get
            {
                // A note with no folders still gets the annotations folder name, while any other
                // signal without folders yields an empty string.
                if (IsNote() && Folders.Count == 0)
                    return Resources.FolderAnnotations;

                if (Folders.Count > 0)
                    return RemoveClassIndex(Folders.Last());
                else
                    return "";
            }
        }
        /// <summary>
        /// Joins the stripped folder names with backslashes, prefixed for notes by the
        /// FolderAnnotations resource and a backslash. For example, folders "1. A" and "2. B" give
        /// "A\B". A note without folders gives the resource followed by a trailing backslash.
        /// </summary>
        public String Path
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (IsNote())
                {
                    sb.Append(Resources.FolderAnnotations);
                    sb.Append('\\');
                }
                if (Folders.Count > 0)
                {
                    // All but the last folder get a trailing separator, so the last one, appended
                    // below, ends the path without one.
                    for (int i = 0; i < Folders.Count - 1; i++)
                    {
                        sb.Append(RemoveClassIndex(Folders[i]));
                        sb.Append('\\');
                    }
                    sb.Append(RemoveClassIndex(Folders[Folders.Count - 1]));
                }
                return sb.ToString();
            }
        }

        public Int32 FolderPos
        {
            get
            {
                // First "MODPOS" value, or -1 when the key is absent or has no values.
                List<int> intFields = this.GetInfoInts("MODPOS");
                if (intFields != null && intFields.Count > 0)
                    return intFields[0];
                return -1;
            }
        }

        // we cannot change the id of an event anymore, so we identify a note by
        // the special nodename, [0:
        // as the embedded blank will screw up the name
        public Boolean IsNote()
        {
            // An id beginning with "[0:" marks a note; this decides the annotations handling in
            // Folder and Path.
            return this.Id.StartsWith("[0:");
        }
    }

    /// <summary>
    /// Event signal that carries a DynEventType and takes its folder name, its path and any missing
    /// info values from ParentFolder.
    /// </summary>
    [DataContract]
    public class DynEventReaderSignal : HdReaderSignal, IEventReaderSignal
    {
        [DataMember]
        private HdSegmentText text;

        [DataMember]
        private DynEventType type;

        [DataMember]
        private String priority, format;

        [DataMember]
        private string[] textFields, floatFields, floatFormats;

        public DynEventReaderSignal(string id, HdSegmentText text, DynEventType type,
            String priority, String format,
            string[] textFields, string[] floatFields, string[] floatFormats,
            bool active, bool lastConfigured, bool attached)
            : base(id, active, lastConfigured, attached)
        {
            this.text = text;
            this.type = type;
            this.priority = priority;
            this.format = format;
            this.textFields = textFields;
            this.floatFields = floatFields;
            this.floatFormats = floatFormats;
        }

        public override HdSegmentText Text
        {
            get
            {
                return this.text;
            }
        }

        public DynEventType EventType
        {
            get
            {
                return this.type;
            }
        }

        public String Priority
        {
            get
            {
                return this.priority;
            }
        }

        public String Format
        {
            get
            {
                return this.format;
            }
        }

        public String[] TextFields
        {
            get
            {
                return this.textFields;
            }
        }

        public String[] FloatFields
        {
            get
            {
                return this.floatFields;
            }
        }

        public String[] FloatFormats
        {
            get
            {
                return this.floatFormats;
            }
        }

        public override LogicalType Type
        {
            get
            {
                return LogicalType.DynEvent;
            }
        }

        /// <summary>
        /// Not serialized, so it is null on a deserialized signal until assigned; Folder then
        /// yields null, while Path requires it to be set.
        /// </summary>
        public DynEventFolder ParentFolder { get; set; }

        public String Folder => ParentFolder?.FolderName;

        public int FolderPos
        {
            get
            {
                List<int> intFields = this.GetInfoInts("MODPOS");
                if (intFields is { Count: > 0 })
                    return intFields[0];
                return -1;
            }
        }

        public string Path => ParentFolder.Path;

        /// <summary>
        /// Parses this signal's own values for the key into a new list with invariant culture. A
        /// null or absent key is delegated to ParentFolder, giving null when there is none. A
        /// non-numeric entry makes Int32.Parse throw.
        /// </summary>
        public override List<int> GetInfoInts(string key)
        {
            List<string> fields = null;
            if (key != null)
                infoFields.TryGetValue(key, out fields);
            if (fields == null)
                return ParentFolder?.GetInfoInts(key);

            var result = new List<Int32>();
            for (int i = 0; i < fields.Count; ++i)
                result.Add(Int32.Parse(fields[i], CultureInfo.InvariantCulture));

            return result;
        }
        /// <summary>
        /// Same lookup and fallback as GetInfoInts, but returns a new long array; for example,
        /// ["5", "-2"] becomes {5, -2}.
        /// </summary>
        public override long[] GetInfoLongs(string key)
        {
            List<string> fields = null;
            if (key != null)
                infoFields.TryGetValue(key, out fields);
            if (fields == null)
                return ParentFolder?.GetInfoLongs(key);

            var result = new long[fields.Count];
            for (int i = 0; i < fields.Count; ++i)
                result[i] = Int64.Parse(fields[i], CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Invariant culture makes "1.5" read as 1.5 whatever the thread culture. Here the fallback
        /// uses ParentFolder directly, so a missing key requires a parent.
        /// </summary>
        public override float[] GetInfoFloats(string key)
        {
            List<string> fields = null;
            if (key != null)
                infoFields.TryGetValue(key, out fields);
            if (fields == null)
                return this.ParentFolder.GetInfoFloats(key);

            var result = new float[fields.Count];
            for (int i = 0; i < fields.Count; ++i)
                result[i] = Single.Parse(fields[i], CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so callers share it with the signal;
        /// missing keys are answered by ParentFolder, which must then be set.
        /// </summary>
        public override List<string> GetInfoStrings(string key)
        {
            List<string> fields = null;
            if (key != null)
                infoFields.TryGetValue(key, out fields);
            if (fields == null)
                return this.ParentFolder.GetInfoStrings(key);
            return fields;
        }
    }
}
