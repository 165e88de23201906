using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace qualelia.nordaVo
{
    public partial class QualeliaHDReader
    {
        /// <summary>
        /// Opens a query file and runs its query: "key=value" lines naming the server
        /// ("server", "port"), the time store ("store"), the range ("start", "stop", local time
        /// yyyy-MM-dd HH:mm:ss) and the time base in seconds ("timebase", 0 or absent for the
        /// automatic one).
        /// </summary>
        public void Open(string hdqFileName, string username, string password)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(hdqFileName))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    fields[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
            string server, port, store, start, stop, timebase;
            if (!fields.TryGetValue("server", out server) || !fields.TryGetValue("port", out port) || !fields.TryGetValue("store", out store)
                || !fields.TryGetValue("start", out start) || !fields.TryGetValue("stop", out stop))
                throw new Exception("The query file '" + hdqFileName + "' does not name server, port, store, start and stop");
            double seconds = fields.TryGetValue("timebase", out timebase) ? double.Parse(timebase, CultureInfo.InvariantCulture) : 0;

            Connect(server, int.Parse(port, CultureInfo.InvariantCulture), username, password);
            SetTimeQueryParameters(store,
                DateTime.Parse(start, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal),
                DateTime.Parse(stop, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal),
                TimeSpan.FromSeconds(seconds));
        }
    }
}
