using System;

namespace qualelia.HD.Client.Files
{
    /// <summary>
    /// It holds a field Info Key and can be linked with a segment
    /// </summary>
    public class DatFileInfoField
    {

        /// <summary>
        /// Defaults are empty strings rather than null, so saved XML never writes null values.
        /// </summary>
        public DatFileInfoField()
        {
            Key = String.Empty;
            ChannelNumber = 0;
            ChannelName = string.Empty;
        }

        /// <summary>
        /// All members are strings or ints, so this shallow copy is independent of the source.
        /// </summary>
        public DatFileInfoField Clone()
        {
            return new DatFileInfoField()
            {
                Key = this.Key,
                ChannelNumber = this.ChannelNumber,
                ChannelName = this.ChannelName,
            };
        }

        public string Key { get; set; }

        public int ChannelNumber { get; set; }

        public string ChannelName { get; set; }
    }
}
