using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// A segment file of a store that the server lost track of. The T_ values are UTC ticks:
    /// the range the file covers and the moment it went missing.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TimeSegmentReactivationInfo))]
    public class SegmentReactivationInfo
    {
        [DataMember] public string Filename;
        [DataMember] public long T_from;
        [DataMember] public long T_to;
        [DataMember] public long T_unknown;
        [DataMember] public bool Reactivated;

        public override string ToString()
        {
            return Filename;
        }
    }

    /// <summary>
    /// A lost segment of a time store, on its aggregation level.
    /// </summary>
    [DataContract]
    public class TimeSegmentReactivationInfo : SegmentReactivationInfo
    {
        [DataMember] public int Level;
    }
}
