/*
 * Defines the serializable shapes used when reading info-column data and dynamic-event data.
 * TimePeriodMetaData describes one info column, and IsSame compares two such descriptions field by
 * field. A TimePeriodInfoFieldCollection pairs a names array with rows of
 * TimePeriodInfoFieldValue, whose Values are indexed by position in that array; Merge joins
 * several collections into one set of names. DynEventFolder forms a tree of folders and
 * DynEventReaderSignal objects; it changes its sets by building a new set and swapping the
 * reference under a lock on the folder.
 */
using ProtoBuf;
using System;
using qualelia.Utility;
using System.IO;
using System.IO.Compression;
using qualelia.Logging;
using System.Runtime.Serialization;
using System.Collections.Generic;
using qualelia.SqlDialect;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace qualelia.HD.Common
{
    #region HdReaderTimePeriodLengthData
    /// <summary>
    /// Describes one info column: its identity, display texts, unit, data type, nullability and
    /// default value. The data type is kept as an int in Type so it serializes as a plain number,
    /// and DbDataType casts it back.
    /// </summary>
    [DataContract]
    public class TimePeriodMetaData
    {
        [DataMember]
        public int Id;

        [DataMember]
        public string InfoColumnName;

        [DataMember]
        public string DisplayName;

        [DataMember]
        public string Comment1;

        [DataMember]
        public string Comment2;

        [DataMember]
        public string Unit;

        [DataMember]
        public string UnitId;

        [DataMember]
        public int Type;

        [DataMember]
        private bool notNull;

        [DataMember]
        private object defaultValue;

		/// <summary>
		/// Only this constructor takes an explicit id; the public overloads either pass -1 or copy
		/// the id from another instance.
		/// </summary>
		internal TimePeriodMetaData(int id, string infoColName, string displayName, string comment1, string comment2, string unit, string unitId, DbDataType type, bool notNull, object defaultVal)
        {
            Id = id;
            InfoColumnName = infoColName;
            DisplayName = displayName;
            Comment1 = comment1;
            Comment2 = comment2;
            Unit = unit;
            UnitId = unitId;
            Type = (int)type;
            NotNull = notNull;
            defaultValue = defaultVal;
        }

        public TimePeriodMetaData(string infoColName, string displayName, string comment1, string comment2, string unit, string unitId, DbDataType type, bool notNull, object defaultVal) :
            this(-1, infoColName, displayName, comment1, comment2, unit, unitId, type, notNull, defaultVal)
        { }

        public TimePeriodMetaData()
        {
            Id = -1;
            notNull = false;
            defaultValue = null;
        }

        /// <summary>
        /// Copies each field, but the default value object stays the same reference as in other.
        /// </summary>
        public TimePeriodMetaData(TimePeriodMetaData other) :
            this(other.Id, other.InfoColumnName, other.DisplayName, other.Comment1, other.Comment2, other.Unit, other.UnitId, other.DbDataType, other.NotNull, other.DefaultValue)
        { }

        public DbDataType DbDataType { get { return (DbDataType)Type; } }

        public bool NotNull
        {
            get { return notNull; }
            set { notNull = value; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Returns true when all descriptive fields match. ignoreMetaId skips the Id check and
        /// ignoreColumnName skips the InfoColumnName check, so with both set, a column copied under
        /// a new name with Id -1 still matches the original. Strings are compared with ==, which is
        /// ordinal and case-sensitive.
        /// </summary>
        public bool IsSame(TimePeriodMetaData other, bool ignoreMetaId = false, bool ignoreColumnName = false)
        {
            if (other == null)
                return false;
            if (!ignoreMetaId && Id != other.Id)
                return false;
            // Rejects the case where exactly one side has a default value, so after this line both
            // are null or both are non-null.
            if (DefaultValue == null ? other.DefaultValue != null : other.DefaultValue == null)
                return false;
            // The default is typed as object, so the runtime type's Equals decides: a boxed 5 and
            // a boxed 5L are not equal.
            if (DefaultValue != null && !DefaultValue.Equals(other.DefaultValue))
                return false;
            return other != null &&
                (ignoreColumnName || InfoColumnName == other.InfoColumnName) &&
                DisplayName == other.DisplayName &&
                Comment1 == other.Comment1 &&
                Comment2 == other.Comment2 &&
                Unit == other.Unit &&
                UnitId == other.UnitId &&
                Type == other.Type &&
                NotNull == other.NotNull
                ;
        }

    }

    [Serializable, DataContract]
    public struct TimePeriodInfoField
    {
        [DataMember]
        public string Name;

        [DataMember]
        public object Value;

        public TimePeriodInfoField(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public TimePeriodInfoField(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// Holds rows of info values for a fixed column list, where each row's Values[i] belongs to
    /// names[i].
    /// </summary>
    [Serializable, DataContract]
    public class TimePeriodInfoFieldCollection
    {
        [DataMember]
        public string[] names;

        [DataMember]
        public List<TimePeriodInfoFieldValue> fields;

        public TimePeriodInfoFieldCollection(string[] names)
        {
            this.names = names;
            this.fields = new List<TimePeriodInfoFieldValue>();
        }

        public TimePeriodInfoFieldCollection(string[] names, List<TimePeriodInfoFieldValue> fields)
        {
            this.names = names;
            this.fields = fields;
        }

        /// <summary>
        /// The new collection shares the names array with this one and holds a shallow copy of the
        /// selected rows. List.GetRange throws when index or count falls outside fields.
        /// </summary>
        public TimePeriodInfoFieldCollection GetRange(int index, int count)
        {
            return new TimePeriodInfoFieldCollection(names, fields.GetRange(index, count));
        }

        /// <summary>
        /// Combines collections into one that has the union of their names, in the order each name
        /// is first seen. Each collection gets a map from its own column positions to the merged
        /// positions, and each row is rebuilt into a values array of the merged width. Columns the
        /// row's source did not have stay null. Rows are unique by Id, and the earliest collection
        /// holding an Id wins. Example: names [a,b] and [b,c] merge to [a,b,c], and a row [5,6]
        /// from the second becomes [null,5,6].
        /// </summary>
        public static TimePeriodInfoFieldCollection Merge(TimePeriodInfoFieldCollection[] collections)
        {
            // Build field name hashtable and int arrays for index translation per collection
            Dictionary<string, int> mergedNameIndex = new Dictionary<string, int>(StringComparer.Ordinal);
            List<string> mergedNames = new List<string>();
            int[][] nameMergeMaps = new int[collections.Length][];
            for (int c = 0; c < collections.Length; ++c)
            {
                var coll = collections[c];
                int[] map = new int[coll.names.Length];
                for (int f = 0; f < coll.names.Length; ++f)
                {
                    if (!mergedNameIndex.TryGetValue(coll.names[f], out int index))
                    {
                        index = mergedNames.Count;
                        mergedNameIndex.Add(coll.names[f], index);
                        mergedNames.Add(coll.names[f]);
                    }
                    map[f] = index;
                }
                nameMergeMaps[c] = map;
            }

            var result = new TimePeriodInfoFieldCollection(mergedNames.ToArray());
            HashSet<long> handledIds = new HashSet<long>();
            for (int c = 0; c < collections.Length; ++c)
            {
                var map = nameMergeMaps[c];
                foreach (var tpVal in collections[c].fields)
                {
                    // HashSet.Add returns false for an Id that was already copied, which drops the
                    // later row.
                    if (handledIds.Add(tpVal.Id))
                    {
                        object[] values = new object[mergedNames.Count];
                        // The loop runs over the source's names, so each row's Values needs at
                        // least as many entries as its collection has names.
                        for (int f = 0; f < map.Length; ++f)
                        {
                            values[map[f]] = tpVal.Values[f];
                        }
                        result.fields.Add(new TimePeriodInfoFieldValue(tpVal.Id, tpVal.StartTime, tpVal.EndTime, values));
                    }
                }
            }

            return result;
        }
    }

    [Serializable, DataContract]
    public class TimePeriodInfoFieldValue : ITimePeriodOrEvent
    {
        [DataMember]
        public long Id;

        [DataMember]
        public DateTime StartTime;

        [DataMember]
        public DateTime? EndTime;

        [DataMember]
        public object[] Values;

        public TimePeriodInfoFieldValue(long id, DateTime startTime, DateTime? endTime, object[] values)
        {
            Id = id;
            StartTime = startTime;
            EndTime = endTime;
            Values = values;
        }

        public long GetUTCTicks(TimestampType type)
        {
            if (type == TimestampType.Start)
                return StartUtcTicks;
            return EndUtcTicks;
        }

        public long StartUtcTicks { get { return StartTime.Ticks; } }

        /// <summary>
        /// Yields -1 when EndTime is null, so callers comparing ticks must treat -1 as an open end.
        /// </summary>
        public long EndUtcTicks { get { return EndTime == null ? -1 : EndTime.Value.Ticks; } }

        // ITimePeriodOrEvent inplementation
        string ITimePeriodOrEvent.Id
        {
            get { return Id.ToString(); }
        }
    }

    #endregion


    #region HDReaderDynEvent
    /// <summary>
    /// A folder node in a tree of dynamic-event signals. Subfolders and signals are kept in hash
    /// sets, so Equals and GetHashCode decide what counts as a duplicate. The mutating methods
    /// build a new set and replace the field under lock(this), so a caller still enumerating the
    /// old set is not disturbed.
    /// </summary>
    [DataContract]
    public class DynEventFolder : HdReaderSignal
    {
        [DataMember]
        private HashSet<DynEventFolder> subFolders;
        [DataMember]
        private HashSet<DynEventReaderSignal> signals;
        [DataMember]
        private string folderName;
        [DataMember]
        private string parentId;
        [DataMember]
        private string path;

        public DynEventFolder(string Id, string folderName, string parentId, string path)
            : base(Id, false, false, false)
        {
            this.folderName = folderName;
            this.parentId = parentId;
            this.path = path;
            subFolders = new HashSet<DynEventFolder>();
            signals = new HashSet<DynEventReaderSignal>();
        }

        /// <summary>
        /// Deep-copies the subfolder tree by recursion. The signals go into a new set that holds
        /// the same signal objects, and the info-field dictionary is new but shares its lists with
        /// other.
        /// </summary>
        public DynEventFolder(DynEventFolder other) :
            this(other.Id, other.FolderName, other.parentId, other.path)
        {
            signals = new HashSet<DynEventReaderSignal>(other.signals);
            subFolders = new HashSet<DynEventFolder>(other.subFolders.Count);
            foreach (var subf in other.subFolders)
            {
                subFolders.Add(new DynEventFolder(subf));
            }
            infoFields = new Dictionary<string, List<string>>(other.InfoFields);
        }

        public override LogicalType Type
        {
            get
            {
                return LogicalType.DynEvent;
            }
        }

        public override HdSegmentText Text
        {
            get { return new HdSegmentText(folderName, "", "", ""); }
        }

        /// <summary>
        /// Walks the tree depth-first and lazily: every subfolder's signals, recursively, come
        /// before this folder's own signals.
        /// </summary>
        public IEnumerable<HdReaderSignal> GetChildSignals()
        {
            foreach (DynEventFolder subf in SubFolders)
            {
                IEnumerable<HdReaderSignal> subfSignals = subf.GetChildSignals();
                foreach (var sig in subfSignals)
                {
                    yield return sig;
                }
            }
            foreach (HdReaderSignal sig in signals)
            {
                yield return sig;
            }
        }

        [JsonIgnore]
        public IEnumerable<DynEventFolder> SubFolders
        {
            get { return subFolders; }
        }
        /// <summary>
        /// Replaces the set directly, without taking the lock that the add and remove methods use.
        /// </summary>
        public void SetSubFolders(HashSet<DynEventFolder> newFolders)
        {
            subFolders = newFolders;
        }

        [JsonIgnore]
        public IEnumerable<DynEventReaderSignal> Signals
        {
            get { return signals; }
        }

        [JsonIgnore]
        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }

        public string Path { get => path; set => path = value; }

        /// <summary>
        /// set the ParentId only!! don't change the path, if you do, make sure to call UpdateSubPaths()
        /// </summary>
        [JsonIgnore]
        public string ParentId { get => parentId; set => parentId = value; }

        /// <summary>
        /// Rewrites the Path of every descendant from this folder's Path downward, leaving ParentId
        /// alone. Example: Path "/a" gives child "b" the path "/a/b", and its child "c" gets
        /// "/a/b/c".
        /// </summary>
        public void UpdateSubPaths()
        {
            foreach (var subf in SubFolders)
            {
                subf.Path = Path + "/" + subf.FolderName;
                subf.UpdateSubPaths();
            }
        }

        public void AddSignals(IEnumerable<DynEventReaderSignal> newSigs)
        {
            lock (this)
            {
                HashSet<DynEventReaderSignal> newSigCollection = new HashSet<DynEventReaderSignal>(Signals);
                foreach (DynEventReaderSignal sig in newSigs)
                    newSigCollection.Add(sig);
                signals = newSigCollection;
            }
        }

        public void RemoveSignals(IEnumerable<DynEventReaderSignal> delSigs)
        {
            lock (this)
            {
                HashSet<DynEventReaderSignal> newSigCollection = new HashSet<DynEventReaderSignal>(Signals);
                foreach (DynEventReaderSignal sig in delSigs)
                    newSigCollection.Remove(sig);
                signals = newSigCollection;
            }
        }
        
        /// <summary>
        /// Merges another folder's contents into this one. Incoming signals are re-parented to this
        /// folder and replace any held signal with the same Id. Incoming subfolders are added
        /// unless an equal one already exists. An empty set in newFolder leaves the matching set
        /// unchanged, but the info fields are always replaced by newFolder's dictionary.
        /// </summary>
        public void UpdateFolder(DynEventFolder newFolder)
        {
            lock (this)
            {
                if (newFolder.signals.Count > 0)
                {
                    HashSet<DynEventReaderSignal> newSigCollection = new HashSet<DynEventReaderSignal>(signals);
                    foreach (var sig in newFolder.Signals)
                    {
                        sig.ParentFolder = this;
                        // Removal goes by Id, so any held signal with that Id is dropped before
                        // the new object is added.
                        newSigCollection.RemoveWhere(delegate (DynEventReaderSignal signal) { return signal.Id == sig.Id; });
                        newSigCollection.Add(sig);
                    }
                    signals = newSigCollection;
                }
                if (newFolder.subFolders.Count > 0)
                {
                    HashSet<DynEventFolder> newSubFolderCollection = new HashSet<DynEventFolder>(subFolders);
                    newSubFolderCollection.UnionWith(newFolder.SubFolders);
                    subFolders = newSubFolderCollection;
                }
            }
            this.infoFields = newFolder.infoFields;
        }

        /// <summary>
        /// If an equal folder is already in the set, that folder stays and newFolder is not added.
        /// </summary>
        public void AddSubfolder(DynEventFolder newFolder)
        {
            lock (this)
            {
                HashSet<DynEventFolder> newFolderCollection = new HashSet<DynEventFolder>(subFolders);
                newFolderCollection.Add(newFolder);
                subFolders = newFolderCollection;
            }
        }

        /// <summary>
        /// copies the folder, but its subfolders are replaced by empty folders with the same ids
        /// </summary>
        /// <returns></returns>
        public DynEventFolder ConvertToDumyFolder()
        {
            // The copy constructor deep-copies the subfolders first. Those copies are then
            // replaced by empty folders with the same id, name, parent id and path, so the result
            // keeps one level of structure and no subfolder signals.
            var dummyFolder = new DynEventFolder(this);
            var sub = new HashSet<DynEventFolder>();
            foreach (var f in dummyFolder.SubFolders)
                sub.Add(new DynEventFolder(f.Id, f.FolderName, f.ParentId, f.Path));
            dummyFolder.SetSubFolders(sub);
            return dummyFolder;
        }

        #region gHashCode and equality comparison
        public override bool Equals(Object obj)
        {
            return Equals(obj as DynEventFolder);
        }

        /// <summary>
        /// Two folders are equal when their folder names and parent ids match and the base signal
        /// comparison succeeds. Path, subfolders and signals are not compared.
        /// </summary>
        public bool Equals(DynEventFolder other)
        {
            if (other == null || !folderName.Equals(other.folderName))
                return false;

            if (parentId != other.parentId)
                return false;
            
            return base.Equals(other);
        }

        /// <summary>
        /// Mixes the base hash with the name and the parent id, the same fields Equals uses, by
        /// repeated multiply and XOR. A null string contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                var hash = base.GetHashCode();
                hash = (hash * 16777619) ^ (folderName?.GetHashCode() ?? 0);
                hash = (hash * 16777619) ^ (parentId?.GetHashCode() ?? 0); 

                return hash;
            }
        }
        #endregion

        /// <summary>
        /// Strips a leading "[digit:" group and any other brackets, then parses the rest as an int,
        /// returning -1 when parsing fails. Example: "[1:42]" becomes "42" and gives 42, while
        /// "[12:5]" leaves "12:5" and gives -1.
        /// </summary>
        public static int ConvertIdStringToNumber(string idStr)
        {
            // GRPC id format: [1:#]
            string restr = @"\[[0-9]:|[\[\]]";
            if (int.TryParse(Regex.Replace(idStr, restr, string.Empty), out int ret))
            {
                return ret;
            }
            return -1;
        }
        /// <summary>
        /// The inverse of ConvertIdStringToNumber: 42 becomes "[1:42]", which parses back to 42.
        /// </summary>
        public static string ConvertIdNumberToString(int id)
        {
            return "[1:" + id.ToString() + "]";
        }
    }
    #endregion
}
