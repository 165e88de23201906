using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;

using System.Globalization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Class EventWriterSignal.
    /// </summary>
    [DataContract]
    public class EventWriterSignal : HdWriterSignal
    {
        /// <summary>
        /// The text
        /// </summary>
        [DataMember]
        public HdSegmentText Text;
        /// <summary>
        /// The priority
        /// </summary>
        [DataMember]
        public String Priority;
        /// <summary>
        /// The format
        /// </summary>
        [DataMember]
        public String Format;
        /// <summary>
        /// The text fields
        /// </summary>
        [DataMember]
        public String[] TextFields;
        /// <summary>
        /// The float fields
        /// </summary>
        [DataMember]
        public String[] FloatFields;
        /// <summary>
        /// The float formats
        /// </summary>
        [DataMember]
        public String[] FloatFormats;
        /// <summary>
        /// The BLOB fields
        /// </summary>
        [DataMember]
        public String[] BlobFields;
        /// <summary>
        /// The folders
        /// </summary>
        [DataMember]
        public List<string> Folders;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventWriterSignal"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="text">The text.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="format">The format.</param>
        public EventWriterSignal(string id, HdSegmentText text, string priority, string format) : base(id)
        {
            // Text is kept as given and never null-checked here, yet Name, Comment1, Comment2 and
            // Equals dereference it, so callers must pass a non-null HdSegmentText.
            Text = text;
            Format = format;
            // Priority is normalised to an empty string so comparisons and XML output never see
            // null; Format is stored as passed and IsValid rejects a null Format.
            Priority = priority ?? "";
            Folders = new List<string>();

            // Field arrays start empty rather than null so the Length helpers and SaveToXml loops
            // run zero times on a fresh signal.
            TextFields = new String[0];
            FloatFields = new String[0];
            FloatFormats = new String[0];
            BlobFields = new String[0];

            // Setting PreSpanX before PostSpanX matters: the PostSpanX setter rebuilds the
            // "TimeSpanX" list from slot 0, so slot 0 must already hold the pre span. The defaults
            // give 30000 ms on each side.
            PreSpanX = TimeSpan.FromSeconds(30);
            PostSpanX = TimeSpan.FromSeconds(30);
            // Written explicitly as "0" so UseSpanX does not fall back to reporting true merely
            // because "TimeSpanX" values now exist.
            UseSpanX = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventWriterSignal"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public EventWriterSignal(EventWriterSignal other) : this(other, other.Id)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventWriterSignal"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="id">The identifier.</param>
        public EventWriterSignal(EventWriterSignal other, string id) : base(id)
        {
            // Text is deep-copied through HdSegmentText's copy constructor, so later edits to the
            // name or comments of one signal leave the other untouched.
            Text = new HdSegmentText(other.Text);
            Priority = other.Priority;
            Folders = new List<string>(other.Folders);
            Format = other.Format;
            // Null or empty entries are dropped during the copy, so the copy can have shorter
            // arrays than the source. For example, {"a", "", "b"} becomes {"a", "b"}, and Equals
            // will then report the two as different because their lengths differ.
            FloatFields = Array.FindAll(other.FloatFields, s => !string.IsNullOrEmpty(s));
            // Formats are kept or dropped together with the field name at the same index, so
            // FloatFields and FloatFormats entries stay paired.
            FloatFormats = other.FloatFormats.Where((s, i) => i < other.FloatFields.Length ? !string.IsNullOrEmpty(other.FloatFields[i]) : !string.IsNullOrEmpty(s)).ToArray();
            TextFields = Array.FindAll(other.TextFields, s => !string.IsNullOrEmpty(s));
            BlobFields = Array.FindAll(other.BlobFields, s => !string.IsNullOrEmpty(s));
            // When the source has not yet built its graph list, the copy leaves its own list null
            // as well and rebuilds it later from the copied info fields.
            if (other.graphSignals != null)
            {
                graphSignals = new List<GraphSignal>();
                other.graphSignals.ForEach(s => graphSignals.Add(new GraphSignal(s)));
            }
            // Info fields are copied after the graph list; the graph list is written back into the
            // info fields only when serializing.
            CopyInfoFields(other.InfoFields);
            CopyLinkedFields(other.LinkedFields);
        }

        /// <summary>
        /// Called when serialized.
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            // Reading GraphSignals first is required: if the list has not been built yet, the
            // getter parses it from the Trend* info fields, and those fields are removed in the
            // next lines.
            var graphSigList = GraphSignals;
            // The four Trend* lists are parallel and indexed per graph signal, so they are cleared
            // and rewritten together to stay aligned.
            RemoveInfoFields("TrendSignal");
            RemoveInfoFields("TrendGraph");
            RemoveInfoFields("TrendYAxis");
            RemoveInfoFields("TrendYConfig");
            foreach (var s in graphSigList)
            {
                AddInfoField("TrendSignal", s.SignalId);
                AddInfoField("TrendGraph", s.GraphIndex.ToString());
                AddInfoField("TrendYAxis", s.YAxisIndex.ToString());
                // A null axis config adds an empty "TrendYConfig" entry, so that list stays aligned
                // with the others. The getter pairs configs by index.
                AddInfoField("TrendYConfig", s.YAxisConfig != null ? s.YAxisConfig.SaveToString() : "");
            }
        }

        /// <summary>
        /// Called when deserialized.
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized()]
        void OnDeserializedMethod(StreamingContext context)
        {
            // Data contract deserialization does not run constructors, so a payload without
            // Folders would otherwise leave it null, and Equals and GetHashCode would throw on
            // Folders.Count.
            if (Folders == null)
                Folders = new List<string>();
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
        /// Gets the length of the float format.
        /// </summary>
        /// <value>The length of the float format.</value>
        public int FloatFormatLength => FloatFormats == null ? 0 : FloatFormats.Length;

        /// <summary>
        /// Gets the length of the BLOB field.
        /// </summary>
        /// <value>The length of the BLOB field.</value>
        public int BlobFieldLength => BlobFields == null ? 0 : BlobFields.Length;

        /// <summary>
        /// Gets or sets the folder position.
        /// </summary>
        /// <value>The folder position.</value>
        public int FolderPos
        {
            get
            {
                // Only the first "MODPOS" entry counts. A missing entry gives -1, and a
                // non-numeric entry makes int.Parse throw.
                List<string> entries = GetInfoFields("MODPOS");
                if (entries != null && entries.Count > 0)
                    return (int.Parse(entries[0]));
                else
                    return -1;
            }
            set
            {
                // Overwrites slot 0 when it exists, otherwise appends, so repeated sets never add
                // extra "MODPOS" entries.
                if (!TrySetInfoField("MODPOS", 0, value.ToString()))
                    AddInfoField("MODPOS", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return Text.Name; }
            set { Text.Name = value; }
        }

        /// <summary>
        /// Gets or sets the comment1.
        /// </summary>
        /// <value>The comment1.</value>
        public string Comment1
        {
            get { return Text.Comment1; }
            set { Text.Comment1 = value; }
        }

        /// <summary>
        /// Gets or sets the comment2.
        /// </summary>
        /// <value>The comment2.</value>
        public string Comment2
        {
            get { return Text.Comment2; }
            set { Text.Comment2 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use style].
        /// </summary>
        /// <value><c>true</c> if [use style]; otherwise, <c>false</c>.</value>
        public bool UseStyle
        {
            get
            {
                // An explicit "UseStyle" flag wins. Older data without the flag counts as styled
                // whenever any "Style" value exists.
                string res = null;
                if (TryGetInfoField("UseStyle", 0, out res))
                    return res == "1";
                else
                    return TryGetInfoField("Style", 0, out res);
            }
            set
            {
                string valueS = value ? "1" : "0";
                if (!TrySetInfoField("UseStyle", 0, valueS))
                    AddInfoField("UseStyle", valueS);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [style bold].
        /// </summary>
        /// <value><c>true</c> if [style bold]; otherwise, <c>false</c>.</value>
        public bool StyleBold
        {
            get
            {
                string res;
                // The "Style" info field is a positional list: 0 bold, 1 italic, 2 fore color, 3
                // back color. A missing slot reads as "0".
                return ((TryGetInfoField("Style", 0, out res) ? res : null) ?? "0") == "1";
            }
            set
            {
                string valueS = value ? "1" : "0";
                if (!TrySetInfoField("Style", 0, valueS))
                    AddInfoField("Style", valueS);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [style italic].
        /// </summary>
        /// <value><c>true</c> if [style italic]; otherwise, <c>false</c>.</value>
        public bool StyleItalic
        {
            get
            {
                string res;
                return ((TryGetInfoField("Style", 1, out res) ? res : null) ?? "0") == "1";
            }
            set
            {
                string valueS = value ? "1" : "0";
                // TrySetInfoField fails when slot 1 does not exist yet. The list is then rebuilt
                // as [bold, italic] so the italic flag lands at index 1 and never at index 0.
                if (!TrySetInfoField("Style", 1, valueS))
                {
                    string valueS2 = null;
                    if (!TryGetInfoField("Style", 0, out valueS2))
                        valueS2 = "0";
                    RemoveInfoFields("Style");
                    AddInfoField("Style", valueS2);
                    AddInfoField("Style", valueS);
                }
            }
        }

        /// <summary>
        /// Gets or sets the style fore color.
        /// </summary>
        /// <value>The style fore color.</value>
        public int StyleForeColor
        {
            get
            {
                string res;
                // A missing fore color falls back to the system window text color as an ARGB int;
                // a stored non-numeric value makes int.Parse throw.
                return int.Parse((TryGetInfoField("Style", 2, out res) ? res : null) ?? SystemColors.WindowText.ToArgb().ToString());
            }
            set
            {
                string valueS = value.ToString();
                // Same rebuild as StyleItalic, but it keeps slots 0 and 1 (defaulting to "0") so
                // the color lands at index 2.
                if (!TrySetInfoField("Style", 2, valueS))
                {
                    string valueS2 = null;
                    if (!TryGetInfoField("Style", 0, out valueS2))
                        valueS2 = "0";
                    string valueS3 = null;
                    if (!TryGetInfoField("Style", 1, out valueS3))
                        valueS3 = "0";
                    RemoveInfoFields("Style");
                    AddInfoField("Style", valueS2);
                    AddInfoField("Style", valueS3);
                    AddInfoField("Style", valueS);
                }
            }
        }
        /// <summary>
        /// Gets or sets the style back color.
        /// </summary>
        /// <value>The style back color.</value>
        public int StyleBackColor
        {
            get
            {
                string res;
                // A missing back color falls back to the system window color as an ARGB int.
                return int.Parse((TryGetInfoField("Style", 3, out res) ? res : null) ?? SystemColors.Window.ToArgb().ToString());
            }
            set
            {
                string valueS = value.ToString();
                // Rebuilds all four slots so the back color is at index 3; a missing fore color is
                // filled with the window text default so the getter result stays the same.
                if (!TrySetInfoField("Style", 3, valueS))
                {
                    string valueS2 = null;
                    if (!TryGetInfoField("Style", 0, out valueS2))
                        valueS2 = "0";
                    string valueS3 = null;
                    if (!TryGetInfoField("Style", 1, out valueS3))
                        valueS3 = "0";
                    string valueS4 = null;
                    if (!TryGetInfoField("Style", 2, out valueS4))
                        valueS4 = SystemColors.WindowText.ToArgb().ToString();
                    RemoveInfoFields("Style");
                    AddInfoField("Style", valueS2);
                    AddInfoField("Style", valueS3);
                    AddInfoField("Style", valueS4);
                    AddInfoField("Style", valueS);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use span x].
        /// </summary>
        /// <value><c>true</c> if [use span x]; otherwise, <c>false</c>.</value>
        public bool UseSpanX
        {
            get
            {
                string res = null;
                // An explicit "UseTimeSpanX" flag wins. Without it, having any "TimeSpanX" value
                // counts as enabled.
                if (TryGetInfoField("UseTimeSpanX", 0, out res))
                    return res == "1";
                else
                    return TryGetInfoField("TimeSpanX", 0, out res);
            }
            set
            {
                string valueS = value ? "1" : "0";
                if (!TrySetInfoField("UseTimeSpanX", 0, valueS))
                    AddInfoField("UseTimeSpanX", valueS);
            }
        }

        /// <summary>
        /// Gets or sets the pre span x.
        /// </summary>
        /// <value>The pre span x.</value>
        public TimeSpan PreSpanX
        {
            get
            {
                double valueD;
                // "TimeSpanX" holds milliseconds, slot 0 pre and slot 1 post. -1 ms marks "not
                // set"; for example, 30000 reads back as 30 s.
                if (TryGetInfoField("TimeSpanX", 0, out valueD))
                    return TimeSpan.FromMilliseconds(valueD);
                else
                    return TimeSpan.FromMilliseconds(-1);
            }
            set
            {
                if (!TrySetInfoField("TimeSpanX", 0, value.TotalMilliseconds))
                    AddInfoField("TimeSpanX", value.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Gets or sets the post span x.
        /// </summary>
        /// <value>The post span x.</value>
        public TimeSpan PostSpanX
        {
            get
            {
                double valueD;
                if (TryGetInfoField("TimeSpanX", 1, out valueD))
                    return TimeSpan.FromMilliseconds(valueD);
                else
                    return TimeSpan.FromMilliseconds(-1);
            }
            set
            {
                // When slot 1 is missing, the list is rebuilt as [pre, post]. A missing pre
                // becomes "-1.0", which reads back as the -1 ms "not set" marker.
                if (!TrySetInfoField("TimeSpanX", 1, value.TotalMilliseconds))
                {
                    string valueS = null;
                    if (!TryGetInfoField("TimeSpanX", 0, out valueS))
                        valueS = "-1.0";
                    RemoveInfoFields("TimeSpanX");
                    AddInfoField("TimeSpanX", valueS);
                    AddInfoField("TimeSpanX", value.TotalMilliseconds);
                }
            }
        }

        /// <summary>
        /// Gets or sets the pre span x unit.
        /// </summary>
        /// <value>The pre span x unit.</value>
        public int PreSpanXUnit
        {
            get
            {
                string res;
                // "TimeSpanXUnit" is positional, slot 0 pre and slot 1 post. A missing slot reads
                // as 0.
                return int.Parse((TryGetInfoField("TimeSpanXUnit", 0, out res) ? res : null) ?? "0");
            }
            set
            {
                string valueS = value.ToString();
                if (!TrySetInfoField("TimeSpanXUnit", 0, valueS))
                    AddInfoField("TimeSpanXUnit", valueS);
            }
        }

        /// <summary>
        /// Gets or sets the post span x unit.
        /// </summary>
        /// <value>The post span x unit.</value>
        public int PostSpanXUnit
        {
            get
            {
                string res;
                return int.Parse((TryGetInfoField("TimeSpanXUnit", 1, out res) ? res : null) ?? "0");
            }
            set
            {
                string valueS = value.ToString();
                // Rebuilds the list as [pre, post] so the post unit lands at index 1.
                if (!TrySetInfoField("TimeSpanXUnit", 1, valueS))
                {
                    string valueS2 = null;
                    if (!TryGetInfoField("TimeSpanXUnit", 0, out valueS2))
                        valueS2 = "0";
                    RemoveInfoFields("TimeSpanXUnit");
                    AddInfoField("TimeSpanXUnit", valueS2);
                    AddInfoField("TimeSpanXUnit", valueS);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [use graph signals].
        /// </summary>
        /// <value><c>true</c> if [use graph signals]; otherwise, <c>false</c>.</value>
        public bool UseGraphSignals
        {
            get
            {
                string res = null;
                // An explicit "UseTrendSignals" flag wins. Without it, any stored "TrendSignal"
                // counts as enabled.
                if (TryGetInfoField("UseTrendSignals", 0, out res))
                    return res == "1";
                else
                    return TryGetInfoField("TrendSignal", 0, out res);
            }
            set
            {
                string valueS = value ? "1" : "0";
                if (!TrySetInfoField("UseTrendSignals", 0, valueS))
                    AddInfoField("UseTrendSignals", valueS);
            }
        }

        /// <summary>
        /// Cached list built lazily from the Trend* info fields and written back to them only in
        /// OnSerializing, so changes to the list do not reach the info fields before then.
        /// </summary>
        private List<GraphSignal> graphSignals;

        /// <summary>
        /// Gets or sets the graph signals.
        /// </summary>
        /// <value>The graph signals.</value>
        public List<GraphSignal> GraphSignals
        {
            get
            {
                // Built once and cached, so later changes to the Trend* info fields are not seen
                // until graphSignals is reset.
                if (graphSignals == null)
                {
                    graphSignals = new List<GraphSignal>();
                    var trendSignals = GetInfoFields("TrendSignal");
                    var trendGraphs = GetInfoFields("TrendGraph");
                    var trendYAxis = GetInfoFields("TrendYAxis");
                    var trendConfigs = GetInfoFields("TrendYConfig");
                    if (trendSignals != null && trendGraphs != null && trendYAxis != null)
                    {
                        // The parallel lists are paired by index and cut to the shortest. For
                        // example, 3 signals, 2 graphs and 3 axes give 2 graph signals.
                        int nr = Math.Min(Math.Min(trendSignals.Count, trendGraphs.Count), trendYAxis.Count);
                        for (int i = 0; i < nr; ++i)
                        {
                            var gs = new GraphSignal();
                            gs.SignalId = trendSignals[i];
                            gs.GraphIndex = int.Parse(trendGraphs[i]);
                            gs.YAxisIndex = int.Parse(trendYAxis[i]);
                            // The config is optional per index; a missing one stays null rather
                            // than getting the default AxisY from the constructor.
                            gs.YAxisConfig = trendConfigs != null && i < trendConfigs.Count ? GraphConfig.AxisY.LoadFromString(trendConfigs[i]) : null;
                            graphSignals.Add(gs);
                        }
                    }
                }
                return graphSignals;
            }
            set
            {
                // Null is stored as an empty list so later reads never rebuild from info fields
                // that may be stale.
                graphSignals = value ?? new List<GraphSignal>();
            }
        }

        /// <summary>
        /// determines if a writer signal is valid (not corrupt)
        /// </summary>
        /// <returns>true if signal is valid</returns>
        public override bool IsValid()
        {
            if (!base.IsValid())
                return false;

            // Name, Comment1 and Comment2 all read through Text, so a null Text makes the signal
            // unusable.
            if (Text == null || Text.Name == null)
                return false;

            if (Format == null)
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
            // The loop runs over a's length only, so callers must first check that the lengths
            // match. If either array is null, the arrays are treated as equal.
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
        /// Finds the index of a folder name in a full folder name
        /// It skips any "x. " folder prefixes
        /// </summary>
        /// <param name="fullFolderName">The full name of the folder.</param>
        /// <returns>the start index where the folder should start</returns>
        private int FindFolderNameStartIndex(string fullFolderName)
        {
            // Returns the index just after a leading "<digits>. " prefix, or 0 when there is none.
            // For example, "12. Alarms" gives 4, and "Alarms" gives 0.
            var length = fullFolderName.Length;
            var index = 0;
            while(index < length && char.IsDigit(fullFolderName[index])) 
                index++;

            //2 chars left and starts with '. '
            if(index < length - 2 && fullFolderName[index] == '.' && fullFolderName[index+1] == ' ')
                return index + 2;

            return 0;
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

            EventWriterSignal otherT = other as EventWriterSignal;
            if (otherT == null)
                return false;

            // Text is dereferenced directly, so this throws when Text is null.
            if (!Text.Equals(otherT.Text)
                || Priority != otherT.Priority
                || Format != otherT.Format)
                return false;

            // The lengths are compared before the element checks because the array Equals helper
            // reads b by a's indices and assumes equal lengths.
            if (TextFieldLength != otherT.TextFieldLength
                || FloatFieldLength != otherT.FloatFieldLength
                || FloatFormatLength != otherT.FloatFormatLength
                || BlobFieldLength != otherT.BlobFieldLength)
                return false;

            // Folders is assumed non-null, as guaranteed by the constructors and by
            // OnDeserializedMethod.
            if (Folders.Count != otherT.Folders.Count)
                return false;

            if (!Equals(TextFields, otherT.TextFields))
                return false;

            if (!Equals(FloatFields, otherT.FloatFields))
                return false;

            if (!Equals(FloatFormats, otherT.FloatFormats))
                return false;

            if (!Equals(BlobFields, otherT.BlobFields))
                return false;



            // Folder names match when they are equal after the numeric position prefix is
            // stripped. For example, "1. Alarms" equals "2. Alarms".
            for (int i = 0; i < Folders.Count; ++i)
            {
                string f1, f2;
                f1 = Folders[i];
                f2 = otherT.Folders[i];
                if (f1 != f2)
                {
                    //they are different
                    //check if they are different only because of their position prefix

                    var startIndex1 = FindFolderNameStartIndex(f1);
                    var startIndex2 = FindFolderNameStartIndex(f2);

                    //different length - cannot be the same
                    if (f1.Length - startIndex1 != f2.Length - startIndex2)
                        return false;

                    //different folders names - not equal
                    if (string.CompareOrdinal(f1, startIndex1, f2, startIndex2, f1.Length - startIndex1) != 0)
                        return false;
                }
            }

            // The base comparison runs last and covers Id and the info fields.
            return base.Equals(other);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            const long FnvPrime = 16777619;
            // FNV-style mixing: each step multiplies by the FNV prime and XORs in the next part,
            // using long arithmetic that is truncated to int at the end.
            long hash = base.GetHashCode();

            hash = unchecked((hash * FnvPrime) ^ (Text == null ? 0 : Text.GetHashCode()));
            hash = unchecked((hash * FnvPrime) ^ (Priority == null ? 0 : Priority.GetHashCode()));
            hash = unchecked((hash * FnvPrime) ^ (Format == null ? 0 : Format.GetHashCode()));

            hash = unchecked((hash * FnvPrime) ^ TextFieldLength);
            hash = unchecked((hash * FnvPrime) ^ FloatFieldLength);
            hash = unchecked((hash * FnvPrime) ^ FloatFormatLength);
            hash = unchecked((hash * FnvPrime) ^ BlobFieldLength);
            hash = unchecked((hash * FnvPrime) ^ Folders.Count);

            hash = unchecked((hash * FnvPrime) ^ GetHashCode(TextFields));
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(FloatFields));
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(FloatFormats));
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(BlobFields));
            // Folders are hashed with their position prefixes stripped, as Equals ignores those
            // prefixes. So "1. A" and "2. A" compare equal and hash the same.
            hash = unchecked((hash * FnvPrime) ^ GetHashCode(Folders.Select(f => f == null ? null : f.Substring(FindFolderNameStartIndex(f))))); 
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
            // The FNV offset basis is cast to int first, so the hash starts from a negative value
            // when widened to long.
            long hash = unchecked((int)0x811c9dc5);

            foreach (String s in l)
            {
                hash = unchecked((hash * FnvPrime) ^ (s != null ? s.GetHashCode() : 0));
            }
            return unchecked((int)hash);
        }


        /// <summary>
        /// Saves to XML.
        /// </summary>
        /// <param name="xmlOut">The XML out.</param>
        public void SaveToXml(XmlTextWriter xmlOut)
        {
            // The element order here is the file layout that LoadFromXml reads. Elements are
            // looked up by name, so new elements can be appended safely.
            XmlHelper.AddElement(xmlOut, "Id", Id);
            XmlHelper.AddElement(xmlOut, "Name", Name);
            XmlHelper.AddElement(xmlOut, "Folders", Escaper.Merge(Folders));
            XmlHelper.AddElement(xmlOut, "FolderPos", FolderPos);
            XmlHelper.AddElement(xmlOut, "Priority", Priority);
            XmlHelper.AddElement(xmlOut, "Comment1", Comment1);
            XmlHelper.AddElement(xmlOut, "Comment2", Comment2);
            XmlHelper.AddElement(xmlOut, "Format", Format);
            (xmlOut as XmlWriter).WriteStartElement("FloatFields");
            // Only paired name and format entries are written, so unmatched float fields or
            // formats are dropped on save.
            for (int i = 0; i < Math.Min(FloatFieldLength, FloatFormatLength); ++i)
            {
                (xmlOut as XmlWriter).WriteStartElement("FloatField");
                XmlHelper.AddElement(xmlOut, "Name", FloatFields[i]);
                XmlHelper.AddElement(xmlOut, "Format", FloatFormats[i]);
                (xmlOut as XmlWriter).WriteEndElement();
            }
            (xmlOut as XmlWriter).WriteEndElement();
            (xmlOut as XmlWriter).WriteStartElement("TextFields");
            for (int i = 0; i < TextFieldLength; ++i)
            {
                (xmlOut as XmlWriter).WriteStartElement("TextField");
                XmlHelper.AddElement(xmlOut, "Name", TextFields[i]);
                (xmlOut as XmlWriter).WriteEndElement();
            }
            (xmlOut as XmlWriter).WriteEndElement();
            (xmlOut as XmlWriter).WriteStartElement("BlobFields");
            for (int i = 0; i < BlobFieldLength; ++i)
            {
                (xmlOut as XmlWriter).WriteStartElement("BlobField");
                XmlHelper.AddElement(xmlOut, "Name", BlobFields[i]);
                (xmlOut as XmlWriter).WriteEndElement();
            }
            (xmlOut as XmlWriter).WriteEndElement();
            XmlHelper.AddElement(xmlOut, "UseStyle", UseStyle);
            XmlHelper.AddElement(xmlOut, "StyleBold", StyleBold);
            XmlHelper.AddElement(xmlOut, "StyleItalic", StyleItalic);
            // Colors are written as hex ARGB. For example, -1 becomes "FFFFFFFF", which
            // LoadFromXml parses back with AllowHexSpecifier.
            XmlHelper.AddElement(xmlOut, "StyleForeColor", StyleForeColor.ToString("X"));
            XmlHelper.AddElement(xmlOut, "StyleBackColor", StyleBackColor.ToString("X"));
            XmlHelper.AddElement(xmlOut, "UseSpanX", UseSpanX);
            XmlHelper.AddElement(xmlOut, "PreSpanXUnit", PreSpanXUnit);
            XmlHelper.AddElement(xmlOut, "PreSpanX", PreSpanX.TotalMilliseconds);
            XmlHelper.AddElement(xmlOut, "PostSpanXUnit", PostSpanXUnit);
            XmlHelper.AddElement(xmlOut, "PostSpanX", PostSpanX.TotalMilliseconds);

            XmlHelper.AddElement(xmlOut, "UseGraphSignals", UseGraphSignals);
            (xmlOut as XmlWriter).WriteStartElement("GraphSignals");
            // Saving through GraphSignals builds the list from the info fields when it has not
            // been loaded yet.
            foreach (var gs in GraphSignals)
            {
                (xmlOut as XmlWriter).WriteStartElement("GraphSignal");
                gs.SaveToXml(xmlOut);
                (xmlOut as XmlWriter).WriteEndElement();
            }
            (xmlOut as XmlWriter).WriteEndElement();
        }

        /// <summary>
        /// Loads from XML.
        /// </summary>
        /// <param name="xmlIn">The XML in.</param>
        /// <returns>EventWriterSignal.</returns>
        public static EventWriterSignal LoadFromXml(XmlNode xmlIn)
        {
            var id = XmlHelper.LoadElementString(xmlIn, "Id", "");
            var name = XmlHelper.LoadElementString(xmlIn, "Name", "");
            var prio = XmlHelper.LoadElementString(xmlIn, "Priority", "");
            var com1 = XmlHelper.LoadElementString(xmlIn, "Comment1", "");
            var com2 = XmlHelper.LoadElementString(xmlIn, "Comment2", "");
            var format = XmlHelper.LoadElementString(xmlIn, "Format", "");
            // Extra text fields in HdSegmentText are not stored in this XML, so they load as
            // empty.
            EventWriterSignal result = new EventWriterSignal(id, new HdSegmentText(name, com1, com2, ""),prio, format);

            var folders = XmlHelper.LoadElementString(xmlIn, "Folders", "");
            result.Folders = Escaper.Unmerge(folders);

            // FolderPos is always written on load, so even -1 creates a "MODPOS" entry.
            result.FolderPos = XmlHelper.LoadElementInt(xmlIn, "FolderPos", -1);
            XmlNode floatFieldsNode = xmlIn["FloatFields"];
            if (floatFieldsNode != null)
            {
                var fields = new List<string>();
                var formats = new List<string>();
                foreach (XmlNode fieldNode in floatFieldsNode.SelectNodes("FloatField"))
                {
                    fields.Add(XmlHelper.LoadElementString(fieldNode, "Name", ""));
                    // A float field without a format falls back to "1.00", which keeps the two
                    // arrays the same length.
                    formats.Add(XmlHelper.LoadElementString(fieldNode, "Format", "1.00"));
                }
                result.FloatFields = fields.ToArray();
                result.FloatFormats = formats.ToArray();
            }
            // The floatFieldsNode variable is reused here for the text and blob field nodes.
            floatFieldsNode = xmlIn["TextFields"];
            if (floatFieldsNode != null)
            {
                var fields = new List<string>();
                foreach (XmlNode fieldNode in floatFieldsNode.SelectNodes("TextField"))
                {
                    fields.Add(XmlHelper.LoadElementString(fieldNode, "Name", ""));
                }
                result.TextFields = fields.ToArray();
            }
            floatFieldsNode = xmlIn["BlobFields"];
            if (floatFieldsNode != null)
            {
                var fields = new List<string>();
                foreach (XmlNode fieldNode in floatFieldsNode.SelectNodes("BlobField"))
                {
                    fields.Add(XmlHelper.LoadElementString(fieldNode, "Name", ""));
                }
                result.BlobFields = fields.ToArray();
            }
            result.UseStyle = XmlHelper.LoadElementBool(xmlIn, "UseStyle", false);
            result.StyleBold = XmlHelper.LoadElementBool(xmlIn, "StyleBold", false);
            result.StyleItalic = XmlHelper.LoadElementBool(xmlIn, "StyleItalic", false);
            // Back color is set before fore color. Because of the positional rebuild, back color
            // first fills slot 2 with the window text default, and the fore color line then
            // overwrites it. The fallbacks here use the Control colors, unlike the Window colors
            // used by the getters.
            result.StyleBackColor = int.Parse(XmlHelper.LoadElementString(xmlIn, "StyleBackColor", SystemColors.Control.ToArgb().ToString("X")), System.Globalization.NumberStyles.AllowHexSpecifier);
            result.StyleForeColor = int.Parse(XmlHelper.LoadElementString(xmlIn, "StyleForeColor", SystemColors.ControlText.ToArgb().ToString("X")), System.Globalization.NumberStyles.AllowHexSpecifier);
            result.UseSpanX = XmlHelper.LoadElementBool(xmlIn, "UseSpanX", false);
            result.PreSpanXUnit = XmlHelper.LoadElementInt(xmlIn, "PreSpanXUnit", 0);
            // Pre span is set before post span so the PostSpanX rebuild keeps the loaded pre value
            // in slot 0.
            result.PreSpanX = TimeSpan.FromMilliseconds(XmlHelper.LoadElementDouble(xmlIn, "PreSpanX", -1));
            result.PostSpanXUnit = XmlHelper.LoadElementInt(xmlIn, "PostSpanXUnit", 0);
            result.PostSpanX = TimeSpan.FromMilliseconds(XmlHelper.LoadElementDouble(xmlIn, "PostSpanX", -1));
            result.UseGraphSignals = XmlHelper.LoadElementBool(xmlIn, "UseGraphSignals", false);
            var gs1List = xmlIn["GraphSignals"];
            if (gs1List != null)
            {
                var gss = new List<GraphSignal>();
                foreach (XmlNode gsNode in gs1List.SelectNodes("GraphSignal"))
                {
                    gss.Add(GraphSignal.LoadFromXml(gsNode));
                }
                // Replacing the list means the loaded graph signals reach the info fields only
                // when OnSerializing next runs.
                result.GraphSignals = gss;
            }
            return result;
        }
        /// <summary>
        /// Converts the identifier string to number.
        /// </summary>
        /// <param name="idStr">The idString.</param>
        /// <returns>System.Int32.</returns>
        public static int ConvertIdStringToNumber(string idStr)
        {
            int number;
            // Removes a "[d:" prefix with a single digit and any stray brackets. For example,
            // "[1:42]" becomes "42" and returns 42; anything not numeric returns -1.
            var pattern = @"\[[0-9]:|[\[\]]";
            return int.TryParse(System.Text.RegularExpressions.Regex.Replace(idStr, pattern, string.Empty), out number)
                ? number
                : -1;
        }
        /// <summary>
        /// Converts the identifier number to string.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>System.String.</returns>
        public static string ConvertIdNumberToString(int id)
        {
            // Inverse of ConvertIdStringToNumber for the fixed group 1. For example, 42 becomes
            // "[1:42]".
            return "[1:" + id + "]";
        }

        /// <summary>
        /// Class GraphSignal.
        /// </summary>
        public class GraphSignal
        {
            private string signalId;
            private int graphIndex;
            private int yAxisIndex;
            private GraphConfig.AxisY yAxisConfig;


            /// <summary>
            /// Initializes a new instance of the <see cref="GraphSignal"/> class.
            /// </summary>
            public GraphSignal()
            {
                signalId = "";
                graphIndex = 0;
                yAxisIndex = 0;
                // A new graph signal gets a default axis config, while the copy constructor keeps
                // a null config as null.
                yAxisConfig = new GraphConfig.AxisY();
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="GraphSignal"/> class.
            /// </summary>
            /// <param name="other">The other.</param>
            public GraphSignal(GraphSignal other)
            {
                signalId = other.signalId;
                graphIndex = other.graphIndex;
                yAxisIndex = other.yAxisIndex;
                yAxisConfig = other.yAxisConfig?.Clone();
            }


            /// <summary>
            /// Clones this instance.
            /// </summary>
            /// <returns>GraphSignal.</returns>
            public GraphSignal Clone()
            {
                return new GraphSignal(this);
            }

            /// <summary>
            /// Gets or sets the signal identifier.
            /// </summary>
            /// <value>The signal identifier.</value>
            public string SignalId { get => signalId; set => signalId = value; }
            /// <summary>
            /// Gets or sets the index of the graph.
            /// </summary>
            /// <value>The index of the graph.</value>
            public int GraphIndex { get => graphIndex; set => graphIndex = value; }
            /// <summary>
            /// Gets or sets the index of the y axis.
            /// </summary>
            /// <value>The index of the y axis.</value>
            public int YAxisIndex { get => yAxisIndex; set => yAxisIndex = value; }
            /// <summary>
            /// Gets or sets the y axis configuration.
            /// </summary>
            /// <value>The y axis configuration.</value>
            public GraphConfig.AxisY YAxisConfig { get => yAxisConfig; set => yAxisConfig = value; }
            /// <summary>
            /// Saves to XML.
            /// </summary>
            /// <param name="xmlOut">The XML out.</param>
            public void SaveToXml(XmlTextWriter xmlOut)
            {
                XmlHelper.AddElement(xmlOut, "SignalId", signalId);
                XmlHelper.AddElement(xmlOut, "GraphIndex", graphIndex);
                XmlHelper.AddElement(xmlOut, "YAxisIndex", yAxisIndex);
                // With no axis config nothing is written, and LoadFromXml then reads whatever
                // AxisY.LoadFromXml returns for the missing data.
                yAxisConfig?.SaveToXml(xmlOut, true);
            }
            /// <summary>
            /// Loads from XML.
            /// </summary>
            /// <param name="xmlIn">The XML in.</param>
            /// <returns>EventWriterSignal.GraphSignal.</returns>
            public static GraphSignal LoadFromXml(XmlNode xmlIn)
            {
                GraphSignal graphSignal = new GraphSignal();
                graphSignal.signalId = XmlHelper.LoadElementString(xmlIn, "SignalId", "");
                graphSignal.graphIndex = XmlHelper.LoadElementInt(xmlIn, "GraphIndex", 0);
                graphSignal.yAxisIndex = XmlHelper.LoadElementInt(xmlIn, "YAxisIndex", 0);
                graphSignal.yAxisConfig = GraphConfig.AxisY.LoadFromXml(xmlIn, true);
                return graphSignal;
            }
        }
    }
}
