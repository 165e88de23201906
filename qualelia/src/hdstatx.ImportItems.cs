/*
 * Items and jobs of an import in hdstatx. ImportItem holds a path, a time range and a size, and
 * each subclass supplies the state image: DatImportItem takes everything from its DatItem, while
 * StoreImportItem keeps a settable transfer state that picks the icon. A Job owns the list of
 * items it imports. DatJob adds the source, erase range, target store and credentials. StoreJob
 * counts bytes sent since its start to derive a throughput.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.All;
using qualelia.Icons.Gui.Standard;
using qualelia.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal partial class hdstatx : UserControl
{
    private abstract class ImportItem
    {
        protected ImportItem(string path, DateTime start, DateTime stop, long size)
        {
            Path = path;
            Start = start;
            Stop = stop;
            // Size keeps the byte count as display text, and UnformattedSize keeps the raw count
            // for any arithmetic.
            Size = size.FormatAsSize();
            UnformattedSize = size;
        }

        public string Path { get; }
        public DateTime Start { get; }
        public DateTime Stop { get; }
        public string Size { get; }
        public long UnformattedSize { get; }
        
        public abstract Image StateImage { get; }
    }

    private class DatImportItem : ImportItem
    {
        public DatImportItem(DatItem datItem) : base(datItem.Path, datItem.Start, datItem.Stop, datItem.Bytes)
        {
            DatItem = datItem;
        }

        public DatItem DatItem { get; }

        public override Image StateImage => DatItem.State;
    }

    private class StoreImportItem : ImportItem
    {
        /// <summary>
        /// A store item starts as WAITING, and DateTime.MinValue and MaxValue are passed as its
        /// Start and Stop.
        /// </summary>
        public StoreImportItem(string path, long size) :
            base(path, DateTime.MinValue, DateTime.MaxValue, size)
        {
            State = StoreMigrationFileProgressMessage.FileTransferState.WAITING;
        }

        /// <summary>
        /// These icons are loaded once and shared by all store items; StateImage picks one on each
        /// read.
        /// </summary>
        private static readonly Image imgWaiting = Resources.hdstatfx;
        private static readonly Image imgStarted = qualelia.Icons.Gui.Standard.Images.Import(16);
        private static readonly Image imgFinished = qualelia.Icons.Gui.All.Images.CheckmarkGreen(16);
        private static readonly Image imgRetry = qualelia.Icons.Gui.Standard.Images.Refresh(16);
        private static readonly Image imgUnknown = qualelia.Icons.Gui.All.Images.Placeholder(16);

        public StoreMigrationFileProgressMessage.FileTransferState State { get; set; }

        /// <summary>
        /// Any state that is not listed falls back to the placeholder icon.
        /// </summary>
        public override Image StateImage => State switch
        {
            StoreMigrationFileProgressMessage.FileTransferState.WAITING => imgWaiting,
            StoreMigrationFileProgressMessage.FileTransferState.STARTED => imgStarted,
            StoreMigrationFileProgressMessage.FileTransferState.FINISHED => imgFinished,
            StoreMigrationFileProgressMessage.FileTransferState.RETRY => imgRetry,
            StoreMigrationFileProgressMessage.FileTransferState.RESTARTED => imgFinished,
            _ => imgUnknown
        };
    }

    private abstract class Job
    {
        /// <summary>
        /// The constructor leaves Items null, so whoever builds the job must assign it.
        /// </summary>
        public List<ImportItem> Items;

        protected Job()
        {
        }
    }

    private class DatJob : Job
    {
        public UncPath DatPath;
        public TimeRangeUtc EraseRange;
        public HdStoreConfig Store;
        public string UserName;
        public string Password;
        public string FilePassword;
        public hdcfi State;
    }

    private class StoreJob : Job
    {
        public DateTime Start;
        public long BytesSent;

        public Bitrate Throughput
        {
            get
            {
                // With no bytes sent yet, the result is zero rather than a rate over the elapsed
                // time.
                if (BytesSent == 0)
                    return Bitrate.Zero;

                // Start is subtracted from DateTime.UtcNow, so it must be set in UTC; a local
                // Start would shift the elapsed time by the UTC offset.
                var elapsedS = (DateTime.UtcNow - Start).TotalSeconds;
                // Guards the division when the property is read in the same clock tick as Start.
                if (elapsedS == 0)
                    return Bitrate.Zero;

                // The result is bytes per second: 10,000,000 bytes after 4 s gives 2,500,000.
                return new Bitrate(BytesSent / (float)elapsedS);
            }
        }
    }
}
