using System.IO;

namespace qualelia.HD.Common
{
    public static class DirHelper
    {
        /// <summary>
        /// Get the directory of this executable assembly
        /// </summary>
        public static string ExecutableDir
        {
            // This is the folder of the assembly that holds DirHelper, which is not necessarily
            // the process's startup executable.
            get { return System.IO.Path.GetDirectoryName(typeof(qualelia.HD.Common.DirHelper).Assembly.Location); }
        }

        /// <summary>
        /// The data folder of the HD server beside the executable (its log files are in Log)
        /// </summary>
        public static string DataDir
        {
            get { return System.IO.Path.Combine(ExecutableDir, "Data"); }
        }
    }
}
