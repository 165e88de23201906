using qualelia.HD.Common;
using System;
using System.Collections.Generic;
using System.IO;


namespace qualelia.HD.Client.Files
{
    /// <summary>
    /// Dat file with its acquisition configuration, time range and info fields
    /// </summary>
    public class DatItem
    {
        private int state;
        private readonly FileInfo file;
        private bool isChecked;
        private TimeRangeUtc range;
        private HdWriterConfig config;
        private Dictionary<string, string> infos;
        
        
        //images for the item status
        private static readonly System.Drawing.Image imgHourglass = Properties.Resources.img_hourglass;
        /// <summary>
        /// These images are static and shared by every item, so no item may dispose them.
        /// </summary>
        private static readonly System.Drawing.Image imgRefresh = qualelia.Icons.Gui.Standard.Images.Refresh(16);
        private static readonly System.Drawing.Image imgDelete = qualelia.Icons.Gui.Standard.Images.Delete(16);
        private static readonly System.Drawing.Image imgCheck = qualelia.Icons.Gui.All.Images.CheckmarkGreen(16);


        

        public DatItem(FileInfo fileInfo, HdWriterConfig cfg, TimeRangeUtc tRange, Dictionary<string, string> infoFields)
        {
            // The state starts at -1 so that a new item shows the hourglass icon.
            state = -1;
            isChecked = false;
            file = fileInfo;
            config = cfg;
            range = tRange;
            infos = infoFields;
        }

        /// <summary>
        /// Dat file  (FileInfo)
        /// </summary>
        public FileInfo File
        {
            get { return file; }
        }

        /// <summary>
        /// Path of dat file
        /// </summary>
        public string Path
        {
            get { return file.FullName; }
        }

        /// <summary>
        /// Size of dat file
        /// </summary>
        public long Bytes
        {
            // FileInfo caches file attributes until refreshed, so this can be stale. Length throws
            // FileNotFoundException if the file does not exist.
            get { return file.Length; }
        }

        /// <summary>
        /// Last modification of dat file
        /// </summary>
        public DateTime Modified
        {
            // The value comes from the same cached FileInfo snapshot and is in local time.
            get { return file.LastWriteTime; }
        }

        /// <summary>
        /// Measurement time range
        /// </summary>
        public TimeRangeUtc Range
        {
            get { return range; }
            set { range = value; }
        }

        /// <summary>
        /// Starttime of measurement in local time
        /// </summary>
        public DateTime Start
        {
            // This throws if the item was constructed with a null range, because the constructor
            // does not check it.
            get { return range.StartTimeLocal; }
        }

        /// <summary>
        /// Stop and last storage time in local time 
        /// </summary>
        public DateTime Stop
        {
            get { return range.StopTimeLocal; }
        }
       
        /// <summary>
        /// Is the the measurement checked for analysis
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Write-only: the numeric state can only be read back as its image through State.
        /// </summary>
        public int StateIndex
        {
            set { state = value; }
        }

        /// <summary>
        /// State of file
        /// Image is returned
        /// </summary>
        public System.Drawing.Image State
        {
            get
            {
                // Values below 0, set by the constructor, show the hourglass until a caller
                // assigns StateIndex.
                if (state < 0) return imgHourglass;
                if (state == 0) return imgRefresh;
                if (state == 1) return imgCheck;
                // Every value above 1 maps to the same image, so 2 and 100 display identically.
                return imgDelete; //state > 1
            }

        }

        /// <summary>
        /// Infofields of dat file e.g. define titles or units
        /// </summary>
        public Dictionary<string, string> InfoFields
        {
            // The caller's dictionary is stored and returned as the same instance, so changes made
            // through it affect this item.
            get { return infos; }
            set { infos = value; }
        }
        
        /// <summary>
        /// Acquisition configuration
        /// </summary>
        public HdWriterConfig Config
        {
            get { return config; }
            set { config = value; }
        }
    }
}
