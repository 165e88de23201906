/*
 * Builds a single shared client profiler once, in the static constructor, from a fixed base key
 * path.
 */
using qualelia.Utilities;
using qualelia.Utilities.Interfaces;

namespace qualelia.HD.Common.General
{
    public static class AppProfiler
    {
        private const string clientBaseKey = @"Software\qualelia\qualeliaHD\Client";


        static AppProfiler()
        {
            ClientProfiler = new Profiler(clientBaseKey, false);
        }

        public static IProfiler ClientProfiler { get; }
    }
}
