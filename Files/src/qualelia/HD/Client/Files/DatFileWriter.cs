/*
 * Imports a measurement file into a time store using two worker threads. Open or Process opens the
 * file, connecting its UNC share if asked, and builds one HdSignal per storable channel plus
 * camera text signals; Process also fetches the store configuration and applies the writer
 * configuration, answering every conflict with Ignore. RunTask then starts a reader thread that
 * walks the channels' blocks in file-offset order and queues DataBlocks. A writer thread dequeues
 * them, reshapes encoded sample formats and feeds a TimeCompressor whose output goes to the
 * HdTimeWriter. The queue, its byte total and the file handles are shared under m_sync, and the
 * first error of either thread is kept in Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using qualelia.nordaVo;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.Logging;
using Wintellect.PowerCollections;

namespace qualelia.HD.Client.Files
{
	public unsafe class DatFileWriter : IDisposable
	{
		/// <summary>
		/// 16 KiB. The reader thread uses it as the look-ahead margin when deciding whether to
		/// refill m_fileBuffer, and StoreInfoChunk flushes accumulated text at half of it, 8192.
		/// </summary>
		public static readonly int HeapMinSize = 16384;
		/// <summary>
		/// 64 MiB (64 × 1024 × 1024) cap given to the BlobPool that supplies every queued and
		/// adapted block.
		/// </summary>
		public static readonly int PoolMaxSize = 67108864;
		/// <summary>
		/// 32 MiB, half the pool cap: while the queued bytes in m_bufferEndOffset reach this, the
		/// reader thread pauses in 5 ms steps.
		/// </summary>
		public static readonly int PoolMaxFill = 33554432;

		/// <summary>
		/// Maps a Logtype, by its integer value, to the stored Y type. GetY indexes this list, so
		/// its order must follow the Logtype values, and any Logtype at or past its count yields no
		/// signal.
		/// </summary>
		private static List<DataTypeY> s_lstTypeYs = new List<DataTypeY>()
		{
			DataTypeY.Bool, DataTypeY.Int16, DataTypeY.RunFloat, DataTypeY.Int32, DataTypeY.Int64, DataTypeY.Float,
			DataTypeY.Double, DataTypeY.RunBool, DataTypeY.RunBool, DataTypeY.RunInt16, DataTypeY.RunFloat, DataTypeY.RunInt32,
			DataTypeY.RunInt64, DataTypeY.RunFloat, DataTypeY.RunDouble, DataTypeY.String, DataTypeY.String, DataTypeY.RunBool,
			DataTypeY.RunInt16, DataTypeY.RunFloat, DataTypeY.RunInt32, DataTypeY.RunFloat, DataTypeY.RunDouble
		};

		private HdWriterOrigin m_origin;
		private UncPath m_uncPath;
		private DatFileInfo m_datFileInfo;
		/// <summary>
		/// -1 until GetWriterConfig reads the header end from the file.
		/// </summary>
		private int m_fileHeaderEndOffset;
		private long m_fileSize;
		/// <summary>
		/// Passed to FastDatFileLoader when reading each channel's Logtype.
		/// </summary>
		private int m_fileVersion;
		private string m_path;
		/// <summary>
		/// Logic type of the whole file, given to channels whose own type reads as Unknown.
		/// </summary>
		private Logtype m_dataTypeDef;
		private QualeliaFileReader m_qualeliaFile;
		/// <summary>
		/// Scratch buffer that the reader thread refills from m_qualeliaFileStream.
		/// </summary>
		private byte[] m_fileBuffer;
		private FileStream m_qualeliaFileStream;
		private HdStoreId m_storeId;
		private string m_user;
		private string m_password;
		private HdWriterSummary m_writerSummary;
		private HdStoreConfig m_storeConfig;
		private List<HdSignal> m_vecHdSignals;
		private List<HdSignal> m_vecInfoSignals;
		/// <summary>
		/// Set by Abort, by RunTask when starting fails, or by a failing worker thread; both worker
		/// loops test it to stop.
		/// </summary>
		private bool m_flagAbort;
		/// <summary>
		/// Sum of Bytes.Length over every blob waiting in m_vecConvert; it changes only under
		/// m_sync, is added at enqueue and is subtracted at dequeue.
		/// </summary>
		private long m_bufferEndOffset;
		/// <summary>
		/// Guards the queue, its byte total and the file and conversion state shared by the caller
		/// and both worker threads.
		/// </summary>
		private object m_sync;
		/// <summary>
		/// First error of a run; it is written only through the Error setter.
		/// </summary>
		private Exception m_exError;
		/// <summary>
		/// Hand-over queue from the reader thread to the writer thread; each entry owns a pooled
		/// blob until the writer releases it.
		/// </summary>
		private Queue<DataBlock> m_vecConvert;
		private BlobPool m_pool;
		private TimeCompressor m_twe;
		private LengthCompressor m_tle;
		/// <summary>
		/// Scratch list of count/flag runs, cleared and reused by the bit adapters.
		/// </summary>
		private ItemPool<MyPoolItem, bool> m_pool2;
		/// <summary>
		/// Scratch list of count/float pairs used by AdaptUShortToShortTime.
		/// </summary>
		private ItemPool<MyFloatPoolItem, float> m_pool3;
		private HdTimeWriter m_twd;
		private long m_timeWriteCount;
		private int m_timeWritePct;
		/// <summary>
		/// Writer factory. It also serves as the disposed marker: Dispose sets it to null, and
		/// every public entry point then throws ObjectDisposedException.
		/// </summary>
		private XActivatableWriterFactory m_twf;
		/// <summary>
		/// Requested for the current run; copied into m_flagKeepActive when the writer thread ends.
		/// </summary>
		private bool m_flagSkipActivate;
		/// <summary>
		/// While true, the next Process neither disposes the factory nor sets its configuration
		/// again, and the writer thread reuses m_twd instead of creating a writer.
		/// </summary>
		private bool m_flagKeepActive;
		/// <summary>
		/// True only during the final wait for the store buffer in WriteTaskStart.
		/// </summary>
		private bool m_flagWaiting;
		private bool m_flagWaitTillEnd;
		/// <summary>
		/// Each worker sets its own event and waits on the other's, so neither proceeds until both
		/// threads are running.
		/// </summary>
		private Thread m_workerReader;
		private Thread m_worerWriter;
		/// <summary>
		/// Set by the reader thread at its start; the writer thread waits on it.
		/// </summary>
		private ManualResetEvent m_signalRead;
		private ManualResetEvent m_signalWrite;
		/// <summary>
		/// Start time of the file in ticks, set by the reader thread; block time offsets and info
		/// texts are placed relative to it.
		/// </summary>
		private long m_fileSerieEnd;

		/// <summary>
		/// Fixed module numbers; expression channels get ExpressionModuleNumber both as their
		/// module number and in their object ID.
		/// </summary>
		public int InfoModuleNumber = 8190;
		public int ExpressionModuleNumber = 8191;

		/// <summary>
		/// Only allocates pools, buffers and events; no file or store is touched until Open or
		/// Process.
		/// </summary>
		public DatFileWriter(HdWriterOrigin forigin)
		{
			m_origin = forigin;
			m_uncPath = null;
			m_path = "";
			m_fileSize = -1L;
			m_fileHeaderEndOffset = -1;
			m_fileVersion = -1;
			m_qualeliaFile = null;
			m_dataTypeDef = Logtype.None;
			m_qualeliaFileStream = null;
			// 256 KiB read buffer (1 << 18 = 262144 bytes).
			m_fileBuffer = new byte[1 << 18];
			m_writerSummary = null;
			m_storeId = null;
			m_storeConfig = null;
			m_vecHdSignals = new List<HdSignal>();
			m_vecInfoSignals = new List<HdSignal>();
			m_bufferEndOffset = 0L;
			m_flagAbort = false;
			m_exError = null;
			m_sync = new object();
			m_vecConvert = new Queue<DataBlock>();
			m_twd = null;
			m_timeWriteCount = 0L;
			m_timeWritePct = 0;
			m_twf = new XActivatableWriterFactory();
			m_flagSkipActivate = false;
			m_flagKeepActive = false;
			m_flagWaitTillEnd = false;
			m_flagWaiting = false;
			m_twe = null;
			m_tle = null;
			m_pool = new BlobPool("DatFileWriterPool", (long)PoolMaxSize);
			m_pool2 = ItemPool<MyPoolItem, bool>.Create(ItemPoolMode.Shared);
			m_pool3 = ItemPool<MyFloatPoolItem, float>.Create(ItemPoolMode.Shared);
			m_workerReader = null;
			m_worerWriter = null;
			// Both events start unset, and RunTask resets them again before each run.
			m_signalRead = new ManualResetEvent(false);
			m_signalWrite = new ManualResetEvent(false);
		}
		/// <summary>
		/// Aborts a running import, then closes the file and disposes the reader and the factory;
		/// it does nothing once Dispose has cleared m_twf.
		/// </summary>
		public void Release()
		{
			if (m_twf != null)
			{
				// Abort blocks until both worker threads have ended, so the closes below do not
				// run alongside them.
				if (IsTaskAlive())
					Abort();
				// true disposes the file reader and the factory, unlike Close, which keeps them
				// for reuse.
				FileClose(true);
				ConversionClose(true);
			}
		}
		/// <summary>
		/// After this call m_twf is null, so a second Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			Release();
			m_twf = null;
		}
		/// <summary>
		/// Failures are recorded as errors in m_writerSummary instead of being thrown, so
		/// m_writerSummary must already exist and callers check its Errors afterwards.
		/// </summary>
		private void FileOpen(UncPath uncPath, string path, string password, bool waitForUNC)
		{
			if (waitForUNC)
			{
				string err;
				// A failed share connection is reported, but the open is still attempted;
				// m_uncPath then stays null, so FileClose does not disconnect a share it did not
				// connect.
				if (UncConnectionPool.Current.Connect(uncPath, out err))
					m_uncPath = new UncPath(uncPath);
				else
				{
					qualeliaLogger.DebugFormat("Cannot connect to UNC share {0}: {1}", uncPath.Dir, err);
					m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, string.Format(Properties.Resources.TEXT_UNABLE_TO_OPEN_SHARE, uncPath.Dir, err)));
				}
			}
			try
			{
				// The reader object survives FileClose(false) and is reused across files.
				if (m_qualeliaFile == null)
					m_qualeliaFile = new QualeliaFileReader();

				m_path = Path.Combine(uncPath.Dir, path);
				m_qualeliaFile.Open(m_path, password);
                // Marked unknown until GetWriterConfig reads it.
                m_fileHeaderEndOffset = -1;
				m_dataTypeDef = FastDatFileLoader.GetLogicType(m_qualeliaFile);
				m_fileSize = new FileInfo(m_path).Length;
				m_fileVersion = FastDatFileLoader.GetFileVersion(m_qualeliaFile);
				// A separate read-only stream on the same file, which the reader thread uses to
				// seek and fill m_fileBuffer.
				m_qualeliaFileStream = new FileStream(m_path, FileMode.Open, FileAccess.Read);
			}
			catch (Exception ex)
			{
				qualeliaLogger.DebugFormat("Cannot open file '{0}': {1}", Path.Combine(uncPath.Dir, path), ex.Message);
				m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, string.Format(Properties.Resources.TEXT_UNABLE_TO_OPEN_FILE, Path.Combine(uncPath.Dir, path), ex.Message)));
			}
		}

		/// <summary>
		/// Runs under m_sync because the reader thread's finally calls it while the caller may call
		/// Close or Release. Close errors are swallowed, so the remaining handles and the share are
		/// still released.
		/// </summary>
		private void FileClose(bool disposeReader = true)
		{
			lock (m_sync)
			{
				if (m_qualeliaFile != null)
				{
					try
					{
						m_qualeliaFile.Close();
						// With false the reader object is kept for the next FileOpen.
						if (disposeReader)
						{
							m_qualeliaFile.Dispose();
							m_qualeliaFile = null;
						}
					}
					catch { }
				}
				if (m_qualeliaFileStream != null)
				{
					try
					{
						m_qualeliaFileStream.Close();
						m_qualeliaFileStream.Dispose();
					}
					catch
					{ }
					m_qualeliaFileStream = null;
				}
				// -1 marks size, header end and version as unknown until the next open.
				m_fileSize = -1;
				m_fileHeaderEndOffset = -1;
				m_fileVersion = -1;
				// Only a share that this instance connected in FileOpen is disconnected.
				if (m_uncPath != null)
				{
					UncConnectionPool.Current.Disconnect(m_uncPath);
					m_uncPath = null;
				}
			}
		}
		/// <summary>
		/// Drops the per-file conversion state and returns the blob of every still-queued block to
		/// the pool, and the queued byte total restarts at 0 to match the empty queue. With
		/// disposeWriter false the factory, m_twd and m_flagKeepActive survive, so an activated
		/// writer can be reused.
		/// </summary>
		private void ConversionClose(bool disposeWriter = true)
		{
			lock (m_sync)
			{
				m_writerSummary = null;
				m_storeId = null;
				m_storeConfig = null;

				m_vecHdSignals.Clear();
				m_vecInfoSignals.Clear();
				foreach (DataBlock dataBlock in m_vecConvert)
					m_pool.Release(dataBlock.DataHeap);
				m_vecConvert.Clear();

				m_bufferEndOffset = 0;
				if (disposeWriter)
				{
					m_twd = null;
					m_flagKeepActive = false;
					m_twf.Dispose();
				}
			}
		}

		/// <summary>
		/// Example: a Logtype whose integer value is 3 returns the fourth entry, Int32. Unknown,
		/// None and values at or beyond the list's 23 entries return null, which makes GetHdSignal
		/// skip the channel.
		/// </summary>
		private static DataTypeY GetY(Logtype lt)
		{
			if (lt == Logtype.Unknown || lt == Logtype.None)
				return null;
			int iT = (int)lt;
			if (iT < DatFileWriter.s_lstTypeYs.Count)
				return DatFileWriter.s_lstTypeYs[iT];
			return null;
		}
		#region read_ibafile_info
		/// <summary>
		/// Offsets file module numbers by m_moduleCount from the DatFileInfo; for example, module 3
		/// with a count of 10 gives 13, and without settings the offset is 0. Invalid IDs give -1,
		/// and expressions get the fixed ExpressionModuleNumber.
		/// </summary>
		private int GetModuleNumberIn(ChannelID channelID)
		{
			if (!channelID.Valid) return -1;
			if (channelID.IsExpression)
				return ExpressionModuleNumber;
			return channelID.ModuleNumber + (m_datFileInfo == null ? 0 : m_datFileInfo.m_moduleCount);
		}
		/// <summary>
		/// Prefers the module's own "name" info field and falls back to the file-level field
		/// Module_name_&lt;n&gt;, using the unshifted module number.
		/// </summary>
		private string GetModuleName(ChannelID channelID)
		{
			if (!channelID.Valid) return null;
			if (channelID.IsExpression)
				return Properties.Resources.STR_HD_EXPRESSIONS;
			QualeliaModuleReader module;
			string info;
			if (m_qualeliaFile.Modules.TryGetValue(channelID.ModuleNumber, out module))
				if (module.InfoFields.TryGetValue("name", out info))
					return info;
			return FastDatFileLoader.GetInfoField(m_qualeliaFile, "Module_name_" + channelID.ModuleNumber.ToString());
		}
		/// <summary>
		/// Expressions get the fixed index "33"; other channels use their module's imageIndex info
		/// field, or null when it is absent.
		/// </summary>
		private string GetImageIndex(ChannelID channelID)
		{
			if (!channelID.Valid) return null;
			if (channelID.IsExpression)
				return "33";
			QualeliaModuleReader module;
			string info;
			if (m_qualeliaFile.Modules.TryGetValue(channelID.ModuleNumber, out module))
				if (module.InfoFields.TryGetValue("imageIndex", out info))
					return info;
			return null;
		}
		private string GetObjectId(ChannelID channelID)
		{
			if (!channelID.Valid) return null;
			if (channelID.IsExpression)
				return new ChannelID(ExpressionModuleNumber, channelID.ExpressionNumber, channelID.Digital).ToString();
			int moduleCount = m_datFileInfo == null ? 0 : m_datFileInfo.m_moduleCount;
			// The same module shift as in GetModuleNumberIn is applied only while formatting and
			// is then undone, so the ID keeps its file module number afterwards.
			channelID.ModuleNumber += moduleCount;
			var ret = channelID.ToString();
			channelID.ModuleNumber -= moduleCount;
			return ret;
		}
		/// <summary>
		/// Builds the signal for one channel, or returns null when the channel cannot be stored.
		/// The channel needs an X base of the store's kind and must be digital, analog or text; the
		/// logical Y type and the X type (equidistant or not) come from these channel flags, and
		/// the physical Y comes from the channel's Logtype through GetY.
		/// </summary>
		private HdSignal GetHdSignal(QualeliaFileChannelReader reader)
		{
			DataTypeX X = null;
			LogicalType lgY = null;
			if (m_storeConfig.Type == HdStoreType.Time)
			{
				if (reader.HasXBaseType(XBaseType.Time))
				{
					if (reader.Digital)
						lgY = LogicalType.TimeDigital;
					else if (reader.Analog)
						lgY = LogicalType.TimeAnalog;
					else if (reader.Text)
						lgY = LogicalType.TimeText;

					// Text channels are always treated as non-equidistant in time stores.
					if (reader.Text || reader.NonEquidistant)
						X = DataTypeX.NequiTime;
					else
						X = DataTypeX.EquiTime;
				}
			}
			else if (m_storeConfig.Type == HdStoreType.Length)
			{
				if (reader.HasXBaseType(XBaseType.Length))
				{
					if (reader.Digital)
						lgY = LogicalType.LengthDigital;
					else if (reader.Analog)
						lgY = LogicalType.LengthAnalog;
					else if (reader.Text)
						lgY = LogicalType.LengthText;

					if (reader.NonEquidistant)
						X = DataTypeX.NequiLength;
					else
						X = DataTypeX.EquiLength;
				}
			}
			// Reached when the channel lacks the store's X base or is none of digital, analog or
			// text.
			if (lgY == null || X == null) return null;
			// Only time signals continue past this point, so a length store yields no signals.
			if (X.IsLength())
				return null;
			var hdsig = new HdSignal(reader);
			ChannelID id = reader.GetID();
			string serialName = GetObjectId(id);
			hdsig.Type = FastDatFileLoader.GetLogicType(reader, m_fileVersion);
			// Channels without a readable type inherit the file's type.
			if (hdsig.Type == Logtype.Unknown)
				hdsig.Type = m_dataTypeDef;

			// Camera channels are kept only when they are analog, and are then stored as
			// TimeCamera.
			if (FastDatFileLoader.IsCameraSignal(reader, "$PDA_Camera"))
			{
				if (lgY != LogicalType.TimeAnalog)
					return null;
				lgY = LogicalType.TimeCamera;
			}

			var linkY = GetY(hdsig.Type);
			if (linkY == null)
				return null;

			// Non-equidistant time data is accepted only as text.
			if (X == DataTypeX.NequiTime && linkY != DataTypeY.String)
				return null;
			// The X base is scaled by 10e6, which is 10,000,000, and rounded, so a base of 0.001
			// gives 10000. A result above int.MaxValue cannot be kept as an int rate and is
			// rejected.
			double xBase = Math.Round(reader.GetXBase(X.IsLength() ? XBaseType.Length : XBaseType.Time) * 10e6);
			if (xBase > int.MaxValue)
				throw new Exception(Properties.Resources.TEXT_SAMPLING_RATE_TOO_SLOW);
			var sampleRate = (int)xBase;

			HdSegmentText name = FastDatFileLoader.GetSegmentText(reader, hdsig.GetName());
			// Non-equidistant signals use a fixed rate of 10000000 / 8 = 1250000 instead of the
			// channel's base; the camera text signals in ProcessCameraEvents use the same value,
			// 125 ms in ticks.
			if (m_storeConfig.Type == HdStoreType.Time)
				hdsig.Writer = new TimeWriterSignal(serialName, lgY, new DataType(X, linkY), X == DataTypeX.NequiTime ? (int)(10000000.0 / 8.0) : sampleRate, name);
			else if (m_storeConfig.Type == HdStoreType.Length)
				hdsig.Writer = new LengthWriterSignal(serialName, lgY, new DataType(X, linkY), sampleRate, name);

			double vismin, vismax, vismin2, vismax2;
			// The two values of the first GetValueVis overload go to the writer's Gain and Offset.
			// The four-value overload is tried only when that fails, and its result is kept as
			// Secondary for AdaptUShortToShortTime.
			if (FastDatFileLoader.GetValueVis(reader, hdsig.Type, out vismin, out vismax))
			{
				hdsig.Writer.Gain = vismin;
				hdsig.Writer.Offset = vismax;
			}
			else if (FastDatFileLoader.GetValueVis(reader, hdsig.Type, out vismin, out vismax, out vismin2, out vismax2))
			{
				hdsig.Secondary = new HdSignal.SecondaryData(vismin, vismax, vismin2, vismax2);
			}
			if (FastDatFileLoader.GetSignalVis(reader, out vismin, out vismax))
			{
				// Invariant culture keeps the decimal point independent of the machine's locale.
				hdsig.Writer.AddInfoField("VISMIN", vismin.ToString(CultureInfo.InvariantCulture));
				hdsig.Writer.AddInfoField("VISMAX", vismax.ToString(CultureInfo.InvariantCulture));
			}
			string camera;
			// The video server comes from the module's Capture.Videoserver field, or else from the
			// file-level Module_<n>.CaptureCAM.Videoserver field; the info field is added even
			// when both are missing.
			if (FastDatFileLoader.GetCameraInfo(reader, "$PDA_Camera", out camera))
			{
				hdsig.Writer.AddInfoField("Camera", camera);
				string videoServer = null;
				QualeliaModuleReader moduleReader;
				if (m_qualeliaFile.Modules.TryGetValue(id.ModuleNumber, out moduleReader))
				{
					moduleReader.InfoFields.TryGetValue("Capture.Videoserver", out videoServer);
				}
				if (String.IsNullOrEmpty(videoServer))
				{
					string moduleName = String.Format("Module_{0}.CaptureCAM.Videoserver", id.ModuleNumber);
					videoServer = FastDatFileLoader.GetInfoField(m_qualeliaFile, moduleName);
				}
				hdsig.Writer.AddInfoField("VideoServer", videoServer);
			}
			return hdsig;
		}
		/// <summary>
		/// Sets each signal's ID to its position in m_vecHdSignals and returns the writers in the
		/// same order, so a block's ID addresses its writer signal in the configuration. The IDs
		/// are ushort, so the signal count must stay within that range.
		/// </summary>
		private T[] GetHdSignalIndexes<T>() where T : BaseWriterSignal
		{
			ushort i = 0;
			T[] signals = new T[m_vecHdSignals.Count];
			foreach (var hdsig in m_vecHdSignals)
			{
				hdsig.ID = i;
				signals[i] = (T)hdsig.Writer;
				++i;
			}
			return signals;
		}
		/// <summary>
		/// Links each signal to its module. The first signal seen from a module registers a MOD
		/// info field with the module's name on the config, and every signal gets a MOD linked
		/// field plus, when known, a MOD_T image index.
		/// </summary>
		private void ProcessLinkIdLinkOffset(HdWriterConfig writerConfig)
		{
			if (writerConfig == null)
				return;
			int moduleId;
			string imageIndex = null, moduleName;
			ChannelID id;
			var lsModuleId = new HashSet<int>();
			foreach (var hdsig in m_vecHdSignals)
			{
				id = hdsig.Reader.GetID();
				moduleId = GetModuleNumberIn(id);

				// HashSet.Add returns false for modules already registered, so each module is
				// added to the config once. imageIndex is refreshed only here and otherwise keeps
				// its last value.
				if (lsModuleId.Add(moduleId))
				{
					moduleName = GetModuleName(id);

					writerConfig.AddInfoField("MOD", moduleId, moduleName);
					imageIndex = GetImageIndex(id);
				}

				hdsig.Writer.AddLinkedField("MOD", moduleId);

				if (imageIndex != null)
					hdsig.Writer.AddInfoField("MOD_T", imageIndex);

				// Sub-channels get a SUBMOD text of the form "moduleId.number " with an empty
				// name, for example "13.2 ", and the fixed SUBMOD_T value "50".
				if (id.IsSubChannel)
				{
					moduleName = "";
					string info = string.Format("{0}.{1} {2}", moduleId, id.NumberInModule, moduleName);
					hdsig.Writer.AddInfoField("SUBMOD", info);
					hdsig.Writer.AddInfoField("SUBMOD_T", "50");
				}
			}
		}
		/// <summary>
		/// Turns each signal's "group" or "vector" info field (key compared case-insensitively)
		/// into a GRP or 2D linked field with an index, plus a GRPOS or 2DPOS position. lstcp finds
		/// entries by index and lstcp2 finds them by name, and each entry counts how many signals
		/// have used it.
		/// </summary>
		private void ProcessLinkIdLinkOffsetGroup(HdWriterConfig writerConfig)
		{
			if (writerConfig == null)
				return;
			var lstcp = new Dictionary<int, CatchProps>();
			var lstcp2 = new Dictionary<string, CatchProps>();
			foreach (var hdsig in m_vecHdSignals)
			{
				foreach (KeyValuePair<string, string> itr in hdsig.Reader.InfoFields)
				{
					bool bGroup = string.Compare(itr.Key, "group", true) == 0;
					bool b2D = !bGroup && string.Compare(itr.Key, "vector", true) == 0;

					if (bGroup || b2D)
					{
						string a = bGroup ? "GRP" : "2D";
						string a2 = bGroup ? "GRPOS" : "2DPOS";
						string a3 = bGroup ? "group_name_" : "vector_name_";
						CatchProps cp;
						int grpIdx = -1, grpOffset = -1;
						var vsc = itr.Value.Split('.');
						// A value of the form "index.offset" uses both numbers as given, with the
						// name read from the file's group_name_<index> or vector_name_<index>
						// field; the config field is added only the first time an index appears.
						if (vsc.Length == 2 && Int32.TryParse(vsc[0], out grpIdx) && Int32.TryParse(vsc[1], out grpOffset))
						{ // group or vector
							if (!lstcp.TryGetValue(grpIdx, out cp))
							{
								string name = FastDatFileLoader.GetInfoField(m_qualeliaFile, a3 + grpIdx.ToString());
								writerConfig.AddInfoField(a, grpIdx, name);
								cp = new CatchProps(grpIdx, name);
								lstcp[grpIdx] = cp;
								lstcp2[name] = cp;
							}
						}
						else
						{ // Capture this name in a group or 2D
							// Any other value is taken as a name. A new name gets the next index,
							// lstcp2.Count, and offset 0, and later signals with that name take
							// the running count as their offset, so three signals in group "A" get
							// 0, 1 and 2.
							string name = itr.Value;
							if (!lstcp2.TryGetValue(name, out cp))
							{
								grpIdx = lstcp2.Count;
								grpOffset = 0;
								writerConfig.AddInfoField(a, grpIdx, name);
								cp = new CatchProps(grpIdx, name);
								lstcp[grpIdx] = cp;
								lstcp2[name] = cp;
							}
							else
							{
								grpIdx = cp.hdCatchIndex;
								grpOffset = cp.hdCatchOffsetCount;
							}
						}
						hdsig.Writer.AddLinkedField(a, grpIdx);
						hdsig.Writer.AddInfoField(a2, grpOffset.ToString());
						// Counts every use, including the index.offset form.
						++cp.hdCatchOffsetCount;
					}
				}
			}
		}
		/// <summary>
		/// Index, name and use count of one group or vector while ProcessLinkIdLinkOffsetGroup
		/// runs.
		/// </summary>
		private class CatchProps
		{
			public int hdCatchIndex;
			public string hdCatchName;
			public int hdCatchOffsetCount;
			public CatchProps(int index, string name)
			{
				hdCatchName = name;
				hdCatchIndex = index;
				hdCatchOffsetCount = 0;
			}
		}

		/// <summary>
		/// Adds one text signal per camera field when the settings ask for camera import into a
		/// time store. The new signals are appended after the channel signals, and their IDs
		/// continue that numbering, so with five channel signals the first camera signal gets ID 5.
		/// They go to m_vecInfoSignals and are written from the file's info fields after all
		/// blocks.
		/// </summary>
		private void ProcessCameraEvents(HdWriterConfig writerConfig)
		{
			if (m_datFileInfo != null &&
				m_datFileInfo.m_flagImportCamera &&
				m_datFileInfo.m_vecCameraFields != null &&
				m_datFileInfo.m_vecCameraFields.Count > 0 &&
				m_storeConfig.Type == HdStoreType.Time)
			{
				var timeWriterConfig = writerConfig as TimeWriterConfig;
				if (timeWriterConfig != null)
				{
					// A failing AddInfoField for the camera module is reported with the
					// module-exists message, and the camera signals are still added.
					try
					{
						timeWriterConfig.AddInfoField("MOD", m_datFileInfo.m_sCameraModuleSerial, m_datFileInfo.m_sCameraModuleName);
					}
					catch
					{
						m_writerSummary.Errors.Add(new HdValidationMessage(HdValidationType.error, Properties.Resources.TEXT_MODULE_ALREADY_EXISTS));
					}
					var lstHdSignals = new List<TimeWriterSignal>(timeWriterConfig.Signals);
					foreach (DatFileInfoField item in m_datFileInfo.m_vecCameraFields)
					{
						var segtext = new HdSegmentText(item.ChannelName, "", "", "");
						string signalName = String.Format("[{0}:{1}]", m_datFileInfo.m_sCameraModuleSerial, item.ChannelNumber);
						// check: double time signal with equal name
						if (lstHdSignals.Exists(item0 => item0.Id == signalName))
						{
							// A signal whose ID matches an existing one is reported as an error
							// instead of being added, which later makes GetWriterConfig return
							// null.
							m_writerSummary.Errors.Add(new HdValidationMessage(HdValidationType.error, String.Format(Properties.Resources.TEXT_TIME_SIGNAL_ALREADY_EXISTS, signalName, item.ChannelName)));
						}
						else
						{
							// Fixed rate of 125 ms, which is 1250000 ticks.
							var tws = new TimeWriterSignal(signalName, LogicalType.TimeText, new DataType(DataTypeX.NequiTime, DataTypeY.String), (int)TimeSpan.FromMilliseconds(125).Ticks, segtext);
							tws.AddLinkedField("MOD", m_datFileInfo.m_sCameraModuleSerial);
							lstHdSignals.Add(tws);
							var hdcsig = new HdSignal(null);
							hdcsig.Writer = tws;
							hdcsig.CameraField = item;
							hdcsig.Type = Logtype.Text;
							hdcsig.ID = (ushort)(lstHdSignals.Count - 1);
							m_vecInfoSignals.Add(hdcsig);
						}
					}
					// The config's signal array is replaced rather than extended, so lstHdSignals
					// starts with the original signals.
					timeWriterConfig.Signals = lstHdSignals.ToArray();
				}
			}
		}
		/// <summary>
		/// Sets the start first and the end second. An exception from either call is swallowed and
		/// leaves the range Invalid or only partly set, which Process then rejects through IsValid.
		/// </summary>
		private TimeRangeUtc GetFileTimeRange()
		{
			var tr = TimeRangeUtc.Invalid;
			try
			{
				tr = new TimeRangeUtc(FastDatFileLoader.GetStartTime(m_qualeliaFile).Ticks, tr.StopTicks, true);
				tr = new TimeRangeUtc(tr.StartTicks, FastDatFileLoader.GetEndTime(m_qualeliaFile).Ticks, true);
			}
			catch { }
			return tr;
		}
		#endregion
		/// <summary>
		/// Collects one HdSignal per storable channel into m_vecHdSignals, reporting and skipping
		/// channels that throw, then builds the time or length config and adds module, group and
		/// camera fields. m_storeConfig must be set first.
		/// </summary>
		private HdWriterConfig GetWriterConfig()
		{
			m_fileHeaderEndOffset = FastDatFileLoader.GetFileHeaderEndOffset(m_qualeliaFile);
			HdWriterConfig wc;
			foreach (var ib in m_qualeliaFile.Channels)
			{
				var reader = (QualeliaFileChannelReader)ib;
				try
				{
					var hdsig = GetHdSignal(reader);
					if (hdsig != null)
						m_vecHdSignals.Add(hdsig);
				}
				catch (Exception ex)
				{
					string channelName = "?";
					try { channelName = reader.GetID().ToString(); }
					catch { }
					m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, String.Format(Properties.Resources.TEXT_CANNOT_LOAD_CHANNEL, channelName, ex.Message)));
				}
			}

			wc = null;
			if (m_storeConfig.Type == HdStoreType.Time)
				wc = new TimeWriterConfig(m_origin, m_storeId, GetHdSignalIndexes<TimeWriterSignal>(), true);
			else if (m_storeConfig.Type == HdStoreType.Length)
				wc = new LengthWriterConfig(m_origin, m_storeId, GetHdSignalIndexes<LengthWriterSignal>(), true);

			if (wc == null)
				m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, Properties.Resources.TEXT_CANNOT_LOAD_CHANNELS));
			else
			{
				ProcessLinkIdLinkOffset(wc);
				ProcessLinkIdLinkOffsetGroup(wc);
			}
			ProcessCameraEvents(wc);
			// Errors from this method and from earlier steps both make the result null.
			if (m_writerSummary.Errors.Count > 0)
				wc = null;
			if (wc != null)
			{
				wc.Username = m_user;
				wc.Password = m_password;
			}
			return wc;
		}

		/// <summary>
		/// Reads the start- and endtime of the dat file
		/// </summary>
		public TimeRangeUtc ReadHeader(UncPath uncPath, string path)
		{
			// Reads only the short file info and returns Invalid while the file is marked busy or
			// on any failure, which is logged.
			var dr = TimeRangeUtc.Invalid;
			try
			{
				var info = QualeliaFileReader.ReadShortFileInfo(Path.Combine(uncPath.Dir, path));
				if (info != null && !info.FileIsBusy)
				{
					long offset = info.UtcOffset;
					if (!info.UtcOffsetValid) //estimate UTC offset
						offset = (long)(info.StartTime - info.StartTime.ToUniversalTime()).TotalMinutes;
					// Example: an offset of 60 minutes gives 36,000,000,000 ticks, which are
					// subtracted from both ends to turn file times into UTC.
					long offset2 = offset * TimeSpan.TicksPerMinute; // convert offset to 100ns
					return new TimeRangeUtc(info.StartTime.Ticks - offset2, info.EndTime.Ticks - offset2, true);
				}
			}
			catch (Exception ex)
			{
				qualeliaLogger.DebugFormat("DatFileWriter.ReadHeader failed: {0}", ex);
			}
			return dr;
		}
		/// <summary>
		/// Opens a file and prepares a summary and a store config of the given type for
		/// ReadWriterConfig, without contacting the database. The false flags keep the reader and
		/// the factory for reuse.
		/// </summary>
		public void Open(UncPath uncPath, string path, string password, HdStoreId storeId, HdStoreType dataType, bool waitForUNC = true)
		{
			if (m_twf == null)
				throw new ObjectDisposedException("DatFileWriter");
			if (IsTaskAlive())
				throw new InvalidOperationException("Write in progress");
			FileClose(false);
			ConversionClose(false);

			m_storeId = storeId;
			m_writerSummary = new HdWriterSummary(m_origin, storeId);
			m_storeConfig = new HdStoreConfig(storeId.StoreName, dataType);
			FileOpen(uncPath, path, password, waitForUNC);
		}
		/// <summary>
		/// Copies the file's info fields and keeps the first value of a repeated key. On error, or
		/// with no open file, it returns what was collected so far, which may be empty.
		/// </summary>
		public Dictionary<string, string> GetDatFileInfo()
		{
			var info = new Dictionary<string, string>();
			try
			{
				foreach (var item in m_qualeliaFile.InfoFields)
				{
					if (!info.ContainsKey(item.Key))
						info.Add(item.Key, item.Value);
				}
			}
			catch {}
			return info;
		}
		/// <summary>
		/// Stores the settings used for the module offset and camera import, then builds the
		/// config; any exception yields null.
		/// </summary>
		public HdWriterConfig ReadWriterConfig(DatFileInfo finfo = null)
		{
			m_datFileInfo = finfo;
			try
			{
				return GetWriterConfig();
			}
			catch {}
			return null;
		}
		/// <summary>
		/// Keeps the reader object and the factory, unlike Release.
		/// </summary>
		public void Close()
		{
			FileClose(false);
			ConversionClose(false);
		}
		/// <summary>
		/// Initializes the writer with the given parameters and configures the target store.
		/// </summary>
		/// <param name="uncPath">reference to the UNC path</param>
		/// <param name="path">file path of the dat file</param>
		/// <param name="password">password for opening the dat file</param>
		/// <param name="storeId">server and store ids of the target store</param>
		/// <param name="username">username of the target store</param>
		/// <param name="pwd">password of the target store</param>
		/// <param name="settings">dat file settings</param>
		public HdWriterReport Process(UncPath uncPath, string path, string password, HdStoreId storeId, string username, string pwd, DatFileInfo settings, bool flagSkipActivate = false, bool flagWaitTillEnd = false, bool flagWaitForUNC = true, HdValidatorMulti validators = null)
		{
			// Each stage runs only while m_writerSummary has no errors: open the file, check its
			// time range, find the store's config in the database, then build and apply the writer
			// config. On any result other than Success, the file and conversion state are fully
			// released, and RunTask then throws Not initialized.
			if (m_twf == null)
				throw new ObjectDisposedException("DatFileWriter");
			if (IsTaskAlive())
				throw new InvalidOperationException("Write in progress");

			m_flagAbort = false;
			m_timeWriteCount = 0;
			m_timeWritePct = 0;
			m_exError = null;

			FileClose(false);
			// The factory survives only when the previous run was made with skip-activate.
			ConversionClose(!m_flagKeepActive);
			m_storeId = storeId;
			m_user = username;
			m_password = pwd;
			m_datFileInfo = settings;

			m_flagWaiting = false;
			m_flagSkipActivate = flagSkipActivate;
			m_flagWaitTillEnd = flagWaitTillEnd;
			m_writerSummary = new HdWriterSummary(m_origin, storeId);

			try
			{
				FileOpen(uncPath, path, password, flagWaitForUNC);
			}
			catch (Exception ex)
			{
				qualeliaLogger.DebugFormat("Unexpected error: {0}", ex);
				m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, String.Format(Properties.Resources.TEXT_UNEXPECTED_ERROR, ex.Message)));
			}

			if (m_writerSummary.Errors.Count == 0)
			{
				var timeRange = GetFileTimeRange();
				if (!timeRange.IsValid())
				{
					qualeliaLogger.DebugFormat("Invalid data range: {0}", timeRange);
					m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, Properties.Resources.TEXT_CANNOT_READ_FILE_TIME));
				}
			}

			if (m_writerSummary.Errors.Count == 0)
			{
				// The database connection is used only to list store configurations and is closed
				// right after.
				using (var database = new DbAccess(storeId.ServerHost, storeId.ServerPort, true, null, null))
				{
					var storeConfigs = database.GetStoreConfigurationsAll();
					if (storeConfigs == null)
					{
						qualeliaLogger.DebugFormat("Cannot retrieve store configuration");
						m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, Properties.Resources.TEXT_CANNOT_CONNECT_DATABASE1));
					}
					else
					{
						// The store is matched by name; the time or length type used later comes
						// from this config.
						m_storeConfig = Array.Find(storeConfigs, (storeConfig) => (storeConfig.Name == storeId.StoreName));
						if (m_storeConfig == null)
						{
							qualeliaLogger.DebugFormat(String.Format("Unkown destination store: {0}", storeId));
							m_writerSummary.AddCommonResult(new HdValidationMessage(HdValidationType.error, String.Format(Properties.Resources.TEXT_CANNOT_FIND_STORE_IN_DB, storeId)));
						}
					}
				}
			}

			if (m_writerSummary.Errors.Count == 0)
			{
				// configure target
				var wc = GetWriterConfig();

				// With a writer still active from the previous run, the config is not set again;
				// the summary only records whether this file's config could be built.
				if (m_flagKeepActive)
				{
					m_writerSummary.Activatable = wc != null;
				}
				else if (wc != null)
				{
					m_twf.StartConfig();
					if (validators == null)
						validators = new HdValidatorMulti(HdValidationMessage.Ignore);
					m_writerSummary = m_twf.SetConfig(wc, m_writerSummary, validators) as HdWriterSummary;
					// Every reported conflict is answered with Ignore and the config is set again,
					// until the factory stops reporting conflicts.
					while (m_writerSummary.Result == WriterConfigResult.Conflicting)
					{
						foreach (var item in m_writerSummary.Conflicts)
							item.Solution = HdWriterSolution.Ignore;
						m_writerSummary = m_twf.SetConfig(wc, m_writerSummary, validators) as HdWriterSummary;
					}// all conflicts were resolved
					m_twf.EndConfig();
				}
			}
			HdWriterReport rep = m_writerSummary.GetReport();
			// The report is taken before the close, so it still holds this run's results.
			if (m_writerSummary.Result != WriterConfigResult.Success)
			{
				FileClose(true);
				ConversionClose(true);
			}
			return rep;
		}
		public bool IsTaskAlive()
		{
			return (m_workerReader != null && m_workerReader.IsAlive) || (m_worerWriter != null && m_worerWriter.IsAlive);
		}
		public long BufferPos { get { return m_timeWriteCount; } }
		public int BufferPct { get { return m_timeWritePct; } }
		/// <summary>
		/// True only while the writer thread waits for the store's buffer to drain at the end of a
		/// run with flagWaitTillEnd.
		/// </summary>
		public bool IsWriting() { return m_flagWaiting; }

		public Bitrate GetBitrate {
			get {
				return (m_twd != null) ? m_twd.Throughput : Bitrate.Zero;
			}
		}
		/// <summary>
		/// The setter keeps only the first error; later errors from the other thread or from Abort
		/// are dropped.
		/// </summary>
		public Exception Error
		{
			get { return m_exError; }
			private set
			{
				if (m_exError == null)
				{
					m_exError = value;
				}
			}
		}
		/// <summary>
		/// Blocking form of RunTask: it polls both threads every 50 ms and rethrows the first
		/// recorded error, including the abort message.
		/// </summary>
		public void Run()
		{
			if (m_twf == null)
				throw new ObjectDisposedException("DatFileWriter");
			if (m_qualeliaFile == null)
				throw new InvalidOperationException("Not initialized");
			if (IsTaskAlive())
				throw new InvalidOperationException("Write already in progress");

			RunTask();
			while (IsTaskAlive())
			{
				Thread.Sleep(50);
			}
			if (m_exError != null)
			{
				throw m_exError;
			}
		}
		/// <summary>
		/// Needs a prior Open or Process, since it refuses to start without an open file. It starts
		/// the reader and writer threads and returns at once.
		/// </summary>
		public void RunTask()
		{
			if (m_twf == null)
				throw new ObjectDisposedException("DatFileWriter");
			if (m_qualeliaFile == null)
				throw new InvalidOperationException("Not initialized");
			if (IsTaskAlive())
				throw new InvalidOperationException("Write already in progress");

			try
			{
                m_workerReader = new Thread(ReadTaskStart) { Name = "DatFileWriter.Read"};
                m_worerWriter = new Thread(WriteTaskStart) { Name = "DatFileWriter.Write" };
                // Reset before starting, so the handshake in both threads waits for this run's
                // threads.
                m_signalRead.Reset();
                m_signalWrite.Reset();
                m_workerReader.Start();
                m_worerWriter.Start();
			}
			catch (Exception ex)
			{
				// If a thread cannot be started, the events are set so that a thread already
				// started does not block in its handshake, and everything is released.
				m_flagAbort = true;
                m_signalRead.Set();
                m_signalWrite.Set();
				Error = ex;
				FileClose(true);
				ConversionClose(true);
			}
		}
		/// <summary>
		/// Sets the flag that both loops test and releases both handshake events, then waits for
		/// the threads. The abort error is stored only when no earlier error exists.
		/// </summary>
		public void Abort()
		{
			if (m_twf == null)
				throw new ObjectDisposedException("DatFileWriter");
			if (!IsTaskAlive())
				throw new InvalidOperationException("Cannot abort because write is not in progress");

			m_flagAbort = true;
            m_signalRead.Set();
            m_signalWrite.Set();

            Error = new Exception("Operation aborted");
			while (IsTaskAlive())
            {
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// Called when GetBlob returns a negative Count, whose magnitude is the byte length to
		/// produce. The blob is filled with repeated placeholder values of the Y type: NaN for
		/// float and double, false, or 0; a larger blob is acquired when the existing buffer is too
		/// small.
		/// </summary>
		private Blob ConvertEquiDataToNequi(DataType type, Blob db)
		{
			db.Count = -db.Count;
			if (db.Count > db.Bytes.Length)
			{
				m_pool.Release(db);
				db = m_pool.Acquire(db.Count, false);
			}
			byte[] zero = null;
            if (type.Y == DataTypeY.Float)
                zero = BitConverter.GetBytes(float.NaN);
            else if (type.Y == DataTypeY.Double)
                zero = BitConverter.GetBytes(double.NaN);
            else if (type.Y == DataTypeY.Bool)
                zero = BitConverter.GetBytes(false);
            else if (type.Y == DataTypeY.Int16)
                zero = BitConverter.GetBytes((short)0);
            else if (type.Y == DataTypeY.Int32)
                zero = BitConverter.GetBytes(0);
            else if (type.Y == DataTypeY.Int64)
                zero = BitConverter.GetBytes(0L);
			fixed (byte* zerod = zero)
			fixed (byte* pendata = db.Bytes)
            {
                byte* pos = pendata;
                byte* end = pos + db.Count;
                // Copies the placeholder byte by byte, so 12 bytes of Float become three copies of
                // the 4-byte NaN.
                while (pos < end)
                    for (int i = 0; i < zero.Length; ++i)
                        *(pos++) = *(zerod + i);
            }
			return db;
		}
		/// <summary>
		/// Queues the next equidistant block with its timing. The first tick is 0 when the block's
		/// time is constant, and otherwise the file start plus the block's start offset. An empty
		/// blob goes straight back to the pool and nothing is queued.
		/// </summary>
		private void AddTimeDataToTimeWriter(HdSignal hds)
		{
			long ticks = 0; // first sample's tick
			if (!hds.BlockData.IsTimeConstant())
			{
				ticks = m_fileSerieEnd + hds.BlockData.TimeStartOffset;
			}
			var cc = new DataTiming(ticks, hds.BlockData.Delta);
			var db = hds.BlockData.GetBlob(m_pool);
			if (db.Count == 0)
			{
				m_pool.Release(db);
				return;
			}
			if (db.Count < 0)
				db = ConvertEquiDataToNequi(hds.Writer.TypeData, db);
			lock (m_sync)
			{
				// The queue and the byte total change together under m_sync. The total uses the
				// buffer's full length, matching the subtraction in the writer thread.
				m_bufferEndOffset += db.Bytes.Length;
				m_vecConvert.Enqueue(new DataBlockTime(hds, cc, db));
			}
		}
		/// <summary>
		/// Queues a non-text, non-equidistant block stamped with the file start plus the block's
		/// time offset; an empty blob is returned to the pool instead.
		/// </summary>
		private void AddTimeDataToEventWriter(HdSignal hds)
		{
			var db = hds.BlockData.GetBlob(m_pool);
			if (db.Count == 0)
			{
				m_pool.Release(db);
				return;
			}
			long ticks = m_fileSerieEnd + hds.BlockData.TimeOffset;
			lock (m_sync)
			{
				m_bufferEndOffset += db.Bytes.Length;
				m_vecConvert.Enqueue(new DataBlockEvent(hds, ticks, db));
			}
		}
		/// <summary>
		/// Turns the accumulated texts of an info signal into a queued event block. Without force
		/// it waits until timings plus texts exceed HeapMinSize / 2 = 8192, and with force anything
		/// non-empty is written. After queueing, the accumulator is cleared, so the next text
		/// starts a new one.
		/// </summary>
		private void StoreInfoChunk(HdSignal hds, bool forceWrite)
		{
			if (hds.Accum == null)
				return; // no data yet
			bool flagStore = false;
			EventTiming timing = hds.Accum.Timing;
			var texts = hds.Accum.Texts;
			if (forceWrite)
				flagStore = timing.Count + texts.Count > 0;
			else
				flagStore = timing.Count + texts.Count > HeapMinSize / 2;
			Blob blob;
			bool flagLast = false;
			if (flagStore)
			{
				// The blob size comes from texts.Count, and Generate writes the texts into it.
				blob = m_pool.Acquire(texts.Count, false);
				fixed (byte* pendata = blob.Bytes)
				{
					byte* pos = pendata;
					texts.Generate(ref pos, ref flagLast);
				}
				lock (m_sync)
				{
					m_bufferEndOffset += blob.Bytes.Length;
					m_vecConvert.Enqueue(new DataBlockEvent(hds, timing, blob));
				}
				hds.Accum = null;
			}
		}
		/// <summary>
		/// Decodes one text block, as UTF-8 for TextUtf8 and with the string constructor's default
		/// encoding otherwise, and adds it to the signal's accumulator at the file start plus the
		/// block's time offset.
		/// </summary>
		private void AddInfoDataToTimeWriter(HdSignal hds)
		{
			var db = hds.BlockData.GetBlob(m_pool);
			if (db.Count > 0)
			{
				string str = "";
				long ticks = m_fileSerieEnd + hds.BlockData.TimeOffset;
				// A trailing zero byte is dropped so that it does not end up in the string.
				if (db.Bytes[db.Count - 1] == 0)
					db.Count--;
				fixed (byte* pendata = db.Bytes)
				{
					if (hds.Type == Logtype.TextUtf8)
						str = new string((sbyte*)pendata, 0, db.Count, System.Text.Encoding.UTF8);
					else
						str = new string((sbyte*)pendata, 0, db.Count);
				}
				if (hds.Accum == null)
				{
					hds.Accum = new HdSignal.Accumulator(ticks);
					hds.Accum.Texts.Add(str);
				}
				else
				{
					// The segment is extended by the tick distance to the previous text; a text
					// earlier than the last one is dropped.
					long d = ticks - hds.Accum.LastSegTime;
					if (d >= 0)
					{
						hds.Accum.Timing.Segment.Extend(d); // Info could be without tick at the end of a sequence
						hds.Accum.Texts.Add(str);
						hds.Accum.LastSegTime = ticks;
					}
				}
				StoreInfoChunk(hds, false);
			}
			m_pool.Release(db);
			// After the last block, whatever was accumulated is written even if it is small.
			if (!hds.BlockData.HasSamples())
				StoreInfoChunk(hds, true); //force write accumulated data
		}
		/// <summary>
		/// Writes the camera field's value from the file's info fields as a single text at the file
		/// start; fields missing from the file produce nothing.
		/// </summary>
		private void SignalInfoRead(HdSignal hds)
		{
			string info;
			if (m_qualeliaFile.InfoFields.TryGetValue(hds.CameraField.Key, out info))
			{
				long ticks = m_fileSerieEnd;
				hds.Accum = new HdSignal.Accumulator(ticks);
				hds.Accum.Texts.Add(info);
				StoreInfoChunk(hds, true);
			}
		}
        /// <summary>
        /// Reader thread. It orders the signals by the file offset of their next block and
        /// repeatedly takes the lowest, so the file is read front to back across channels. Each
        /// block is queued according to its X and Y types, and the signal goes back into the bag
        /// while it has blocks left. Info signals follow after all blocks, and the file is closed
        /// however the thread ends.
        /// </summary>
        private void ReadTaskStart()
        {
            try
            {
                // Handshake with the writer thread: each side signals itself and waits for the
                // other.
                m_signalRead.Set();
                m_signalWrite.WaitOne();
                // OrderedBag keeps duplicates, so signals whose next blocks share an offset are
                // all kept.
                var Vhd = new OrderedBag<HdSignal>(delegate (HdSignal a, HdSignal b) { return a.BlockData.FileOffset.CompareTo(b.BlockData.FileOffset); });
				long readEnd;
				HdSignal item2;
				foreach (var item in m_vecHdSignals)
				{
					item.BlockData = new HdTimeGenerator(item.Reader);
					// Positions the block reader on the data stored for the writer's X type;
					// signals with no samples never enter the bag.
					item.BlockData.SkipToTime(item.Writer.TypeData.X);
					if (item.BlockData.HasSamples())
						Vhd.Add(item);
				}
                m_fileSerieEnd = FastDatFileLoader.GetStartTime(m_qualeliaFile).Ticks;
                readEnd = 0L;
                item2 = Vhd.Count == 0 ? null : Vhd.GetFirst();
                while (item2 != null && !m_flagAbort)
                {
                    // Pauses while the queue holds PoolMaxFill bytes or more, giving the writer
                    // time to drain it.
                    if (m_bufferEndOffset < DatFileWriter.PoolMaxFill)
                    { // read data
                        // m_fileBuffer is refilled from the block's offset when the block plus
                        // HeapMinSize would reach past the last byte read. For example, a block at
                        // 300000 with readEnd 262144 triggers a seek and a new 256 KiB read; the
                        // first block always does, since readEnd starts at 0.
                        if ((long)item2.BlockData.FileOffset + HeapMinSize > readEnd)
                        {
                            m_qualeliaFileStream.Seek((long)item2.BlockData.FileOffset, SeekOrigin.Begin);
                            m_qualeliaFileStream.Read(m_fileBuffer, 0, m_fileBuffer.Length);
                            readEnd = m_qualeliaFileStream.Position;
                        }
						if (item2.Writer.TypeData.X == DataTypeX.EquiTime)
							 AddTimeDataToTimeWriter(item2);
						else if (item2.Writer.TypeData.X == DataTypeX.NequiTime)
						{
							if (item2.Writer.TypeData.Y.IsString())
								AddInfoDataToTimeWriter(item2);
							else
								AddTimeDataToEventWriter(item2);
						}
                        // The entry is removed and re-added because its sort key, the file offset,
                        // has moved on to its next block.
                        Vhd.RemoveFirst();
						if (item2.BlockData.HasSamples())
							Vhd.Add(item2);
						else
							item2.BlockData.Dispose();
						item2 = Vhd.Count == 0 ? null : Vhd.GetFirst();
					}
					else
						Thread.Sleep(5); // apply some backpressure
				}

				// Camera info texts come after all channel blocks and use the file start set
				// above.
				if ((m_vecInfoSignals.Count > 0) && !m_flagAbort)
				{
					foreach (var item3 in m_vecInfoSignals)
                    {
						SignalInfoRead(item3);
                    }
				}
			}
            catch (Exception ex)
            {
                // The flag stops the writer loop as well.
                m_flagAbort = true;
                Error = ex;
            }
            finally
            {
                FileClose(true);
            }
        }

        /// <summary>
        /// Expands DigitalRuns data. Each 16-bit word holds a run length in its low 14 bits and a
        /// value that is true only when both top bits are set. The items are generated into a new
        /// blob, and the source blob goes back to the pool.
        /// </summary>
        private unsafe void AdaptCnt8BitText(DataBlock dataBlock)
        {
            m_pool2.Clear();
            int value;
            bool flagOne;
            Blob block;
            ushort* pend, paccum;
			fixed (byte* pendata = dataBlock.DataHeap.Bytes)
            {
                paccum = (ushort*)(pendata + dataBlock.DataHeap.Offset);

                for (pend = paccum + dataBlock.DataHeap.Count / sizeof(ushort); paccum < pend; ++paccum)
                {
                    value = *paccum & 16383;
                    flagOne = (*paccum & 49152) == 49152;
                    // A run of 2 × Max + 5 becomes two items of Max and one of 5; a run of 0 adds
                    // nothing.
                    while (value > MyPoolItem.Max)
                    {
                        m_pool2.Add(new MyPoolItem(MyPoolItem.Max, flagOne));
                        value -= MyPoolItem.Max;
                    }

                    if (value > 0)
                        m_pool2.Add(new MyPoolItem((byte)value, flagOne));
                }
            }
            block = m_pool.Acquire(m_pool2.Count, false);

			bool fau = false;
			fixed (byte* pendata = block.Bytes)
            {
                byte* pblock = pendata + block.Offset;
				m_pool2.Generate(ref pblock, ref fau);
            }
            m_pool.Release(dataBlock.DataHeap);
            dataBlock.DataHeap = block;
        }
        /// <summary>
        /// Converts 16-bit scaled values to floats using the signal's Secondary ranges. ShortScaled
        /// data is 2-byte values, each with a count of 1, and the other types are 3-byte entries
        /// made of a count byte and a value. A set low bit selects the second range and is cleared;
        /// otherwise the first range applies.
        /// </summary>
        private unsafe void AdaptUShortToShortTime(DataBlock dataBlock)
        {
            int value;
            float fvalue;
            byte count = 1;
            Logtype dtf = dataBlock.SigInfo.Type;
            HdSignal.SecondaryData ds = dataBlock.SigInfo.Secondary;
            // Each range is spread over 65535 steps, and value + 32768 maps -32768..32767 onto
            // 0..65535. Example: min1 0 and max1 65535 give a scale of 1, so -32768 becomes 0 and
            // 32766 becomes 65534.
            double scale1 = (ds.max1 - ds.min1) / 65535.0;
            double scale2 = (ds.max2 - ds.min2) / 65535.0;
            m_pool3.Clear();
            Blob block;
            byte* pendhp, pend;
			fixed (byte* pendata = dataBlock.DataHeap.Bytes)
			{
                pendhp = pendata + dataBlock.DataHeap.Offset;
                pend = pendhp + dataBlock.DataHeap.Count;
                // Stops when less than a whole entry is left, so trailing partial bytes are
                // ignored.
                while (pend - pendhp >= (dtf == Logtype.ShortScaled ? 2 : 3))
                {
                    if (dtf == Logtype.ShortScaled)
                        value = *(short*)pendhp;
                    else
                    {
                        count = *pendhp;
                        value = *(short*)(pendhp + 1);
                    }
                    if ((value & 1) != 0)
                    {
                        value ^= 1;
                        fvalue = (float)(ds.min2 + (value + 32768) * scale2);
                    }
                    else
                    {
                        fvalue = (float)(ds.min1 + (value + 32768) * scale1);
                    }
                    m_pool3.Add(new MyFloatPoolItem(count, fvalue));
                    pendhp += dtf == Logtype.ShortScaled ? 2 : 3;
                }
            }
            block = m_pool.Acquire(m_pool3.Count, false);
            bool flagLast = false;
            fixed (byte* hbdata = block.Bytes)
            {
                byte* pblock = hbdata + block.Offset;
                m_pool3.Generate(ref pblock, ref flagLast);
            }
            m_pool.Release(dataBlock.DataHeap);
            dataBlock.DataHeap = block;
        }
        /// <summary>
        /// Works in place on 5-byte entries and clears the top bit of each entry's first byte, so
        /// 0x85 becomes 0x05.
        /// </summary>
        private unsafe void AdaptInt32RunFlags(DataBlock dataBlock)
        {
            fixed (byte* pendata = dataBlock.DataHeap.Bytes)
            {
                byte* pos = pendata + dataBlock.DataHeap.Offset;
                for (byte* pend = pos + dataBlock.DataHeap.Count; pos < pend; pos += 5)
                    *pos = (byte)(*pos & 127);
            }
        }
        /// <summary>
        /// Copies one 2-, 4- or 8-byte value; other sizes copy nothing.
        /// </summary>
        private static unsafe void CopyValue(byte* dst, byte* src, int valueSize)
        {
            switch (valueSize)
            {
                case 2:
                    *(short*)dst = *(short*)src;
                    break;
                case 4:
                    *(int*)dst = *(int*)src;
                    break;
                case 8:
                    *(long*)dst = *(long*)src;
                    break;
            }
        }
        /// <summary>
        /// Rewrites run-length count data into uniform entries of a count byte followed by one
        /// value. The first pass checks the layout and computes the output size, throwing
        /// InvalidDataException on a truncated entry. The second pass writes the new blob, which
        /// replaces the source.
        /// </summary>
        private unsafe void AdaptByteTypes(DataBlock dataBlock, int valueSize)
        {
            int size = 0;
            bool padded = false;
			fixed (byte* pendata = dataBlock.DataHeap.Bytes)
            {
                byte* pendhp = pendata + dataBlock.DataHeap.Offset;
                byte* pend = pendhp + dataBlock.DataHeap.Count;
                Blob block;
                while (pendhp < pend)
				{
                    byte diff = *(pendhp);
                    // A first byte of 0x80 + n is followed by n values, and each is written as
                    // count 1 plus the value; 0x82 with 2-byte values reads 5 bytes and writes 6.
                    if ((diff & 0x80) != 0) // 0x80 + size
                    {
                        padded = true;
                        int op = diff & 0x7F;
                        if (pend - pendhp < 1 + (long)op * valueSize)
                            throw new InvalidDataException("Invalid run-length data block");
                        size += op * (valueSize + 1);
                        pendhp += 1 + op * valueSize;
                    }
                    else if (diff == 127) // 127, size
                    {
                        // A first byte of 127 is followed by one value and a 16-bit count, which
                        // is written in pieces of at most 255. A count of 600 gives 255, 255 and
                        // 90, matching (600 + 254) / 255 = 3 entries.
                        padded = true;
                        if (pend - pendhp < valueSize + 3)
                            throw new InvalidDataException("Invalid run-length data block");
                        int op = *(ushort*)(pendhp + 1 + valueSize);
                        size += (op + 254) / 255 * (valueSize + 1);
                        pendhp += valueSize + 3;
                    }
                    else
                    {
                        // Any other first byte is already a count and is copied unchanged with its
                        // value.
                        if (pend - pendhp < valueSize + 1)
                            throw new InvalidDataException("Invalid run-length data block");
                        size += valueSize + 1;
                        pendhp += valueSize + 1;
                    }
                }
                // Data made only of plain entries is left untouched, without a copy.
                if (!padded)
                    return;

                block = m_pool.Acquire(size, false);
                fixed (byte* pbdata = block.Bytes)
                {
                    byte* pdst = pbdata + block.Offset;
                    byte* psrc = pendata + dataBlock.DataHeap.Offset;
                    while (psrc < pend)
                    {
						byte val3 = *psrc;
                        if ((val3 & 128) != 0)
                        {
                            int op = val3 & 127;
                            ++psrc;
                            for (int i = 0; i < op; pdst += valueSize, psrc += valueSize, ++i)
                            {
                                *(pdst++) = 1;
                                CopyValue(pdst, psrc, valueSize);
                            }
                        }
                        else if (val3 == 127)
                        {
                            int op2 = *(ushort*)(psrc + 1 + valueSize);
                            ++psrc;
                            // Writes the full 255 chunks; a count that is an exact multiple of 255
                            // writes no remainder entry.
                            for (; op2 >= 255; pdst += valueSize, op2 -= 255)
                            {
                                *(pdst++) = 255;
                                CopyValue(pdst, psrc, valueSize);
                            }
                            if (op2 > 0)
                            {
                                *(pdst++) = (byte)op2;
                                CopyValue(pdst, psrc, valueSize);
                                pdst += valueSize;
                            }
                            // Skips the value and its 2-byte count; the leading byte was skipped
                            // above.
                            psrc += valueSize + 2;
                        }
                        else
                        {
                            *(pdst++) = *(psrc++);
                            CopyValue(pdst, psrc, valueSize);
                            pdst += valueSize;
                            psrc += valueSize;
                        }
                    }
                }
                m_pool.Release(dataBlock.DataHeap);
                dataBlock.DataHeap = block;
            }
        }
        /// <summary>
        /// Expands Bits data into runs. A word with both top bits set packs single bits: bits 10 to
        /// 13 give how many low bits are used, read from the highest one down, with equal
        /// neighbours merged. Other words are runs as in AdaptCnt8BitText, with a 14-bit length and
        /// a value that is true only when the top bits are 01.
        /// </summary>
        private unsafe void AdaptCntBitText(DataBlock dataBlock)
        {
            m_pool2.Clear();
            int value;
            bool flagOne;
            Blob block;
            ushort* pend, paccum;
            int bits;
            ushort mask;
            MyPoolItem newPoolItem;
			fixed (byte* pendata = dataBlock.DataHeap.Bytes)
            {
                paccum = (ushort*)(pendata + dataBlock.DataHeap.Offset);
                for (pend = paccum + dataBlock.DataHeap.Count / sizeof(ushort); paccum < pend; ++paccum)
                {
                    if (((*paccum >> 14) & 3) == 3)
                    {
                        // Example: a packed word with a count of 3 and low bits 101 yields the
                        // runs (1, true), (1, false) and (1, true).
                        bits = (*paccum >> 10) & 15;
                        mask = (ushort)(1 << (bits - 1));

                        newPoolItem = new MyPoolItem(1, (*paccum & mask) != 0);
                        mask >>= 1;

                        for (; mask != 0; mask >>= 1)
                        {
                            flagOne = (*paccum & mask) != 0;
                            if (flagOne == newPoolItem.flag)
                                ++newPoolItem.value;
                            else
                            {
                                m_pool2.Add(newPoolItem);
                                newPoolItem = new MyPoolItem(1, flagOne);
                            }
                        }
                        m_pool2.Add(newPoolItem);
                    }
                    else
                    {
                        value = *paccum & 16383;
                        flagOne = (*paccum & 49152) == 16384;
                        while (value > MyPoolItem.Max)
                        {
                            m_pool2.Add(new MyPoolItem(MyPoolItem.Max, flagOne));
                            value -= MyPoolItem.Max;
                        }

                        if (value > 0)
                            m_pool2.Add(new MyPoolItem((byte)value, flagOne));
                    }
                }
            }
            block = m_pool.Acquire(m_pool2.Count, false);

			bool ff = false;
            fixed (byte* pendata = block.Bytes)
            {
                byte* pblock = pendata + block.Offset;
				m_pool2.Generate(ref pblock, ref ff);
            }

            m_pool.Release(dataBlock.DataHeap);
            dataBlock.DataHeap = block;
        }
        /// <summary>
        /// Writer thread. After the handshake it creates the store writer unless one is kept
        /// active, then drains the queue until the reader has ended and the queue is empty,
        /// adapting and compressing each block and sending compressed data to the store. At the end
        /// it flushes the rest, optionally waits for the store's buffer to drain, logs the outcome
        /// and releases the conversion state.
        /// </summary>
        private void WriteTaskStart()
        {
            try
            {
                m_signalWrite.Set();
                m_signalRead.WaitOne();
                if (!m_flagAbort)
                {
                    // A writer is created only while there is something to write; otherwise m_twd
                    // stays null and the check below fails the run.
                    if (m_workerReader.IsAlive || m_vecConvert.Count > 0)
                    {
                        if (!m_flagKeepActive)
                        {
                            m_twf.StartCreate();
                            m_twd = m_twf.CreateWriter(m_writerSummary, true, new HdValidatorMulti(HdValidationMessage.Ignore)) as HdTimeWriter;
                            m_twf.EndCreate();
                        }
                    }
                }
                // Also fails when a kept-active writer has left the Working state.
                if (m_twd == null || m_twd.Status != HdWriterStatus.Working)
                    throw new Exception("Failed to activate writer configuration");
                m_twd.WriteMessage(new HdValidationMessage(HdValidationType.normal, String.Format("start import '{0}'", m_path)));
                bool flagOkGet;
                DataTypeX dtypc;
                Logtype typeSrc;
                HdSignal hdsig;
                DataBlock dataBlock = null;
                // Compressors are created once per instance and reused; they are reset at the end
                // of each run.
                if (m_storeConfig.Type == HdStoreType.Time)
                {
                    if (m_twe == null)
                    {
						m_twe = new TimeCompressor(m_pool);
						m_twe.Mode = TimeCompressor.WriteMode.Append;
						m_twe.Version = m_twd.WriteVersion;
                    }
                }
                else if (m_storeConfig.Type == HdStoreType.Length)
				{
					if (m_tle == null)
					{
						m_tle = new LengthCompressor(m_pool);
						m_tle.Version = m_twd.WriteVersion;
					}
				}
				else 
				{
					throw new Exception("Failed to create data factory");
				}
                // The loop ends on abort, or once the reader thread has ended and the queue is
                // empty.
                while (!m_flagAbort && (m_workerReader.IsAlive || m_vecConvert.Count > 0))
                {
                    flagOkGet = false;
                    lock (m_sync)
                    {
                        if (m_vecConvert.Count > 0)
                        {
                            flagOkGet = true;
                            dataBlock = m_vecConvert.Dequeue();
							// Subtracted before any adapter replaces DataHeap, so the length
							// removed is the same one added at enqueue.
							m_bufferEndOffset -= dataBlock.DataHeap.Bytes.Length;
                        }
                    }
                    if (flagOkGet)
                    {
                        try
                        {
                            hdsig = dataBlock.SigInfo;
                            typeSrc = hdsig.Type;
                            dtypc = hdsig.Writer.TypeData.X;
                            // Progress counts source bytes before adaptation.
                            m_timeWriteCount += dataBlock.DataHeap.Count;
							// Reshapes encoded source formats into the layout the compressor
							// takes; other Logtypes pass on as read.
							switch (typeSrc)
							{
								case Logtype.DigitalRuns:
									AdaptCnt8BitText(dataBlock);
									break;
								case Logtype.ShortScaled:
								case Logtype.RunShortScaled:
									AdaptUShortToShortTime(dataBlock);
									break;
								case Logtype.RunInt32:
									AdaptInt32RunFlags(dataBlock);
									break;
								case Logtype.Bits:
									AdaptCntBitText(dataBlock);
									break;
								case Logtype.CountInt16:
									AdaptByteTypes(dataBlock, 2);
									break;
								case Logtype.CountInt32:
								case Logtype.CountFloat:
									AdaptByteTypes(dataBlock, 4);
									break;
								case Logtype.CountDouble:
									AdaptByteTypes(dataBlock, 8);
									break;
								// The count layout is first made uniform with 2-byte values, then
								// the scaled values are converted to floats.
								case Logtype.CountShortScaled:
									AdaptByteTypes(dataBlock, 2);
									AdaptUShortToShortTime(dataBlock);
									break;
							}
                            var sd = new ArraySegment<byte>(dataBlock.DataHeap.Bytes, dataBlock.DataHeap.Offset, dataBlock.DataHeap.Count);
							if (dtypc == DataTypeX.EquiTime)
							{
								// Non-equidistant blocks, texts included, are queued as
								// DataBlockEvent, and equidistant ones as DataBlockTime; the cast
								// picks the timing each carries.
								m_twe.Append(hdsig.Writer.TypeData, hdsig.ID, (dataBlock as DataBlockTime).Cc, sd);
							}
							else if (dtypc == DataTypeX.NequiTime)
							{
								m_twe.Append(hdsig.Writer.TypeData, hdsig.ID, (dataBlock as DataBlockEvent).Cc, sd);
							}

							if (dtypc.IsTime())
							{
								// Compressed data is sent to the store once it exceeds 64 KiB
								// (65536 bytes).
								if (m_twe.GetSize() > 65536L)
								{
									TimeWriterData item = m_twe.GetDataAndReset(false);
									try
									{
										// When the settings give a maximum bitrate above zero,
										// sending waits in 50 ms steps while the writer's
										// throughput is above it.
										float bps = m_datFileInfo == null ? Bitrate.Zero.Bps : m_datFileInfo.m_maxBitrate.Bps;
										if (bps > Bitrate.Zero.Bps)
										{
											while (m_twd.Throughput.Bps > m_datFileInfo.m_maxBitrate.Bps) 
												Thread.Sleep(50);
										}

										m_timeWritePct = m_twd.Write(item);
										if (m_twd.Status == HdWriterStatus.Error)
											throw new Exception(m_twd.ErrorStatusMessage);

										// Back-pressure from the store: above 50 percent fill, the
										// thread waits 10 ms, then sleeps 50, 51, 52 ms and so on
										// while the fill stays above 25 percent, for at most 200
										// rounds or about 29.9 seconds in total.
										if (m_timeWritePct > 50)
										{
											int wait = 50;
											Thread.Sleep(10);
											m_timeWritePct = m_twd.BufferPct;
											while (m_timeWritePct > 25 && m_twd.Status == HdWriterStatus.Working && wait < 250)
											{
												Thread.Sleep(wait++);
												m_timeWritePct = m_twd.BufferPct;
											}
										}
									}
									finally
									{
										// The compressor's data is released even when writing
										// throws.
										m_twe.ReleaseData(item);
									}
								}
							}
                        }
                        finally
                        {
							// Returns the current blob, which after adaptation is the replacement.
							m_pool.Release(dataBlock.DataHeap);
						}
                    }
                    else
                        Thread.Sleep(5);
                }
                if (!m_flagAbort)
                {
					if (m_twe != null && m_twe.HasData())
					{
						// true asks for the final data of the run.
						TimeWriterData item = m_twe.GetDataAndReset(true);
						try
						{
							m_timeWritePct = m_twd.Write(item);
						}
						finally
						{
							m_twe.ReleaseData(item);
						}
					}
                    // last info: wait till converter is empty, send last bufferfill state
                    if (m_flagWaitTillEnd)
                    {
                        // IsWriting reports true while this wait lasts. The poll runs every 200 ms
                        // until the store's buffer is empty or the writer leaves Working.
                        m_flagWaiting = true;
						m_timeWritePct = m_twd.BufferPct;
                        while (m_timeWritePct > 0 && m_twd.Status == HdWriterStatus.Working)
                        {
                            Thread.Sleep(200);
							m_timeWritePct = m_twd.BufferPct;
						}
                    }
                }
            }
            catch (Exception ex)
            {
                m_flagAbort = true;
                Error = ex;
            }
			// The outcome is logged to the store whenever a writer exists, whether the run
			// succeeded or not.
			m_twd?.WriteMessage(new HdValidationMessage(HdValidationType.normal, String.Format("import '{0}' {1}", m_path, (Error == null ? "succeeded" : "failed (" + Error.Message + ")"))));
            m_flagWaiting = false;
            m_twe?.Reset();
            m_tle?.Reset();
            // Carries this run's skip-activate choice into the next Process and run.
            m_flagKeepActive = m_flagSkipActivate;

            // The factory and writer are disposed after an error or when skip-activate was not
            // requested; otherwise they stay active for the next file.
            ConversionClose(Error != null || !m_flagSkipActivate);
        }

    }
}
