/*
 * One info-field entry for DatFileWriterOptions: a key plus a channel number and channel name,
 * saved and loaded as a Field element. Defaults are empty strings and channel 0, and Clone copies
 * all three values into a new instance.
 */
using qualelia.nordaVo;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Files
{
    public class DatFileInfoField
    {
        public DatFileInfoField()
        {
            this.Key = "";
            this.chanNr = 0;
            this.chanName = "";
        }

        public DatFileInfoField Clone()
        {
            return new DatFileInfoField() {key = this.key, chanNr = this.chanNr, chanName = this.chanName };
        }

        //info field key
        string key;
        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        // channel number (class data)
        int chanNr;
        public int ChannelNumber
        {
            get { return chanNr; }
            set { chanNr = value; }
        }

        // channel name (class data)
        string chanName;
        public string ChannelName
        {
            get { return chanName; }
            set { chanName = value; }
        }

    }
}
