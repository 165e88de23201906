using System;
using qualelia.HD.Common;

namespace qualelia.HD.Client.File_Dialogs
{
    /// <summary>
    /// File access on behalf of the user of a UNC path: the share is connected with the path's
    /// credentials for the time of the access.
    /// </summary>
    public static class DissociatedProcessManager
    {
        /// <summary>
        /// The object model that reads measurement files: the DAT importer.
        /// </summary>
        public static Type OmType => typeof(hdcfj);

        /// <summary>
        /// Connects the path's share; path gets the directory, or the error when it fails.
        /// </summary>
        public static bool PerformWithImpersonation(UncPath uncPath, out string path)
        {
            string error;
            if (hdcbn.hdcb.Connect(uncPath, out error))
            {
                path = uncPath.Dir;
                return true;
            }
            path = error;
            return false;
        }

        public static void EndImpersonation(UncPath uncPath)
        {
            hdcbn.hdcb.Disconnect(uncPath);
        }
    }

    /// <summary>
    /// An instance of the object model that reads measurement files, for the time of a scan.
    /// </summary>
    public class HdObjectModelClient : IDisposable
    {
        private readonly IDisposable model;

        public HdObjectModelClient(Type modelType)
        {
            model = (IDisposable)Activator.CreateInstance(modelType, new HdWriterOrigin(Guid.NewGuid(), typeof(HdObjectModelClient).Name));
        }

        /// <summary>
        /// Time range of a measurement file, invalid when it cannot be read.
        /// </summary>
        public static TimeRangeUtc GetTimeRange(UncPath share, string fileName)
        {
            return hdcfj.hdcfq(share, fileName);
        }

        public void Dispose()
        {
            model.Dispose();
        }
    }
}
