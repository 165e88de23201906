/*
 * Holds one file entry: its FileInfo, writer config, UTC time range and text info fields, plus a
 * check flag and a status icon. The constructor starts state at -1, so State gives the hourglass
 * icon until a caller sets StateIndex. Path, Bytes and Modified read through to the FileInfo on
 * each access.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

using qualelia.HD.Common;
using qualelia.HD.Client.Files.Properties;

namespace qualelia.HD.Client.Files
{
	public class DatItem
	{
		private static Image imgHourglass = Resources.img_hourglass; //start converting
		private static Image imgRefresh = Resources.img_refresh; //converting
		private static Image imgDelete = Resources.img_delete; //error
		private static Image imgCheck = Resources.img_check; //ok
 		/// <summary>
 		/// Set by the constructor and by StateIndex, and read only by State to pick an icon.
 		/// </summary>
 		private int state;

		public DatItem(FileInfo fileInfo, HdWriterConfig cfg, TimeRangeUtc tRange, Dictionary<string, string> infoFields)
		{
			state = -1;
			isChecked = true;
			file = fileInfo;
			config = cfg;
			range = tRange;
			infos = infoFields;
		}
		private FileInfo file;
		public FileInfo File
		{
			get { return file; }
		}

		public string Path { get { return file.FullName; } }

		public long Bytes { get { return file.Length; } }

		public DateTime Modified { get { return file.LastWriteTime; } }

		TimeRangeUtc range;
		public TimeRangeUtc Range
		{
			get { return range; }
			set { range = value; }
		}
		public DateTime Start { get { return range.StartTime; } }
		public DateTime Stop { get { return range.StopTime; } }

		private bool isChecked;
		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
			}
		}

		public int StateIndex
		{
			set { state = value; }
		}

		/// <summary>
		/// Maps state to one of four shared images: below zero gives the hourglass, 0 gives refresh
		/// and 1 gives the check. Any other value, such as 2 or 7, gives delete.
		/// </summary>
		public Image State
		{
			get
			{
				if (state < 0)
					return imgHourglass;
				else if (state == 0)
					return imgRefresh;
				else if (state == 1)
					return imgCheck;

				return imgDelete;
			}
		}

		Dictionary<string, string> infos;
		public Dictionary<string, string> InfoFields
		{
			get { return infos; }
			set { infos = value; }
		}

		private HdWriterConfig config;
		public HdWriterConfig Config
		{
			get { return config; }
			set { config = value; }
		}

	}
}
