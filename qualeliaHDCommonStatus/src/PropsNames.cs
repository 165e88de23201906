/*
 * Supplies string constants whose value equals their own name. A static constructor walks the
 * public fields by reflection and assigns each one its name, so PropsNames.Signals holds
 * "Signals". Adding a new key only needs a new field declaration. The constructor runs before the
 * first field is read, so callers never see the null a field would otherwise hold.
 */
using System.Reflection;

namespace qualelia.HD.Common.Status
{
    public static class PropsNames
    {
        /// <summary>
        /// GetFields() with no flags returns every public field, so any public field added here
        /// must be a static string. An instance field has no target for SetValue(null, ...), and a
        /// non-string field rejects the string; either case makes the type initializer throw.
        /// </summary>
        static PropsNames()
        {
            foreach (var f in typeof(PropsNames).GetFields())
                f.SetValue(null, f.Name);
        }

        /// <summary>
        /// Renaming a field also changes its value, so text stored or compared elsewhere under the
        /// old name no longer matches.
        /// </summary>
        public static string MainStorages;
        public static string MountedStorages;
        public static string Signals;
        public static string Modules;
        public static string Groups;
        public static string Info;
        public static string General;
        public static string Title;
        public static string Version;
        public static string Licensing;
        public static string Valid;
        public static string SerialNumber;
        public static string HardwareId;
        public static string DongleType;
        public static string Customer;
        public static string TimeLimit;
        public static string DemoTimeLimit;
        public static string RequiredEupDate;
        public static string EupDate;
        public static string Product;
        public static string Running;
        public static string Port;
        public static string Stores;
        public static string Name;
        public static string Type;
        public static string Directory;
        public static string Enabled;
        public static string SizeLimit;
        public static string SignalCount;
        public static string DirectoryIntermediateStore;
        public static string EnabledIntermediateStore;
        public static string SizeLimitIntermediateStore;
        public static string ReadClients;
        public static string IpAddress;
        public static string Throughput;
        public static string WriteClients;
        public static string Store;
        public static string StoreMode;
        public static string BufferSize;
        public static string DiskThroughput;
        public static string Backup;
        public static string Schedule;
        public static string Start;
        public static string Trigger;
        public static string Range;
        public static string Active;
        public static string Message;
        public static string Progress;
        public static string History;
        public static string Stop;
        public static string Result;
        public static string Substores;
        public static string TimePeriodStores;
        public static string ParentName;
        public static string Comment;
        public static string DatabaseName;
        public static string TableName;
        public static string ExternalDataAccess;
        public static string SelnoNix;
        public static string LastMessageTime;
        public static string Disks;
        public static string TotalSpace;
        public static string FreeSpace;

    }
}
