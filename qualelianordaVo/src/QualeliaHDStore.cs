using System;
using qualelia.HD.Common;

namespace qualelia.nordaVo
{
    /// <summary>
    /// Kinds of HD stores a QualeliaHDReader lists; All takes every kind.
    /// </summary>
    public enum QualeliaHDStoreType
    {
        All,
        Time,
        Length,
        Event,
    }

    /// <summary>
    /// A store of the HD server, as QualeliaHDReader.GetStores lists it.
    /// </summary>
    public class QualeliaHDStore
    {
        internal readonly HdReaderStore m_hdStore;
        internal readonly QualeliaHDStoreType m_type;

        internal QualeliaHDStore(HdReaderStore store)
        {
            m_hdStore = store;
            m_type = ToStoreType(store.Type);
        }

        public string StoreName
        {
            get { return m_hdStore.Id.StoreName; }
        }

        private static QualeliaHDStoreType ToStoreType(HdStoreType type)
        {
            switch (type)
            {
                case HdStoreType.Time: return QualeliaHDStoreType.Time;
                case HdStoreType.Length: return QualeliaHDStoreType.Length;
                default: return QualeliaHDStoreType.Event;
            }
        }

        internal static bool MatchType(QualeliaHDStoreType wanted, HdStoreType type)
        {
            return wanted == QualeliaHDStoreType.All || wanted == ToStoreType(type);
        }
    }

    /// <summary>
    /// The licence check of the library: access to an HD server needs a qualeliaHD access licence.
    /// This build carries no licence and no licence source, so the check never grants one.
    /// </summary>
    internal static class Module1
    {
        internal static bool aoi()
        {
            return false;
        }
    }
}
