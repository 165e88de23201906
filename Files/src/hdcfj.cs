/*
 * Imports the channels of one recorded data file into a store, either as a check only or as a full
 * write. hdcfv (or hdcfr for a check only) opens the file, builds a writer configuration from its
 * channels and agrees it with the writer manager. hdcfz or hdcfy then start two threads. The read
 * thread pulls each channel's data in chunks into a locked queue, with the queued bytes capped.
 * The write thread decodes each chunk into the store's formats, packs it through a data factory
 * and writes it, slowing down on bitrate and buffer fill. The threads meet through two events and
 * keep only the first error; afterwards the file is closed and state is reset, and the writer may
 * be kept for a next import whose configuration matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Globalization;

using qualelia;
using qualelia.HD.Client;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Files.Properties;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.Logging;
using qualelia.nordaVo;


/// <summary>
/// Only one import runs at a time per instance; the public entry points check hdcfw() and
/// writerManager, and once Dispose has nulled writerManager they throw ObjectDisposedException.
/// </summary>
public class hdcfj : IDisposable
{
  /// <summary>
  /// Collects the signals of one group or vector while AddGroupInfo runs; Count is the next free
  /// position handed to a signal that names the group only by text.
  /// </summary>
  private class GroupEntry { public int Number; public string Name; public int ImageIndex, Count; public GroupEntry(int number, string name, int imageIndex) { Name = name; Number = number; ImageIndex = imageIndex; Count = 0; } }

  /// <summary>
  /// Holds one shared validator built with HdValidationMessage.Ignore, created the first time hdcfv
  /// or WriteData needs one and reused by every instance after that.
  /// </summary>
  private static class IgnoreValidator { public static HdValidatorMulti Instance; }

  /// <summary>
  /// be is 16384; ReadData uses it as the read-ahead margin, and FlushText uses half of it, 8192,
  /// as the threshold for flushing text.
  /// </summary>
  public static readonly int be = 0x4000;
  /// <summary>
  /// bf is 16384 * 4096 = 67108864, passed as the size argument when the blob pool is created.
  /// </summary>
  public static readonly int bf = 0x4000 * 0x1000;
  /// <summary>
  /// bg is 16384 * 2048 = 33554432; ReadData pauses once the queued blob capacity reaches this
  /// value.
  /// </summary>
  public static readonly int bg = 0x4000 * 0x800;

  private readonly HdWriterOrigin origin;
  /// <summary>
  /// Text signals built from the import settings' info fields; they are kept apart from the channel
  /// signals and are filled only after all channel data has been read.
  /// </summary>
  private readonly List<hdcff> infoFieldSignals = new List<hdcff>();
  private readonly List<hdcff> signals;
  /// <summary>
  /// Guards queue, queuedBytes and the reset and close steps, which the read thread, the write
  /// thread and the caller all touch.
  /// </summary>
  private readonly object syncRoot = new object();
  /// <summary>
  /// Hands chunks from the read thread to the write thread; every blob in it belongs to the pool
  /// and must be released when it is dequeued or when the queue is cleared.
  /// </summary>
  private readonly Queue<hdcfc> queue = new Queue<hdcfc>();
  /// <summary>
  /// readStarted and writeStarted form a handshake: each thread sets its own event and waits on the
  /// other's, so neither goes on until both run; abort paths set both so that no wait is left
  /// hanging.
  /// </summary>
  private readonly ManualResetEvent readStarted = new ManualResetEvent(false);
  private readonly ManualResetEvent writeStarted = new ManualResetEvent(false);

  /// <summary>
  /// Indexed by the integer value of an hdcfb format for equidistant signals; nonEquidistantTypes
  /// at the end of the class is the matching table for the other signals, and GetDataTypeY picks
  /// between them.
  /// </summary>
  private static readonly List<DataTypeY> equidistantTypes = new List<DataTypeY>() {
    DataTypeY.Bool, DataTypeY.Int16, DataTypeY.RunFloat, DataTypeY.Int32, DataTypeY.Int64,
    DataTypeY.Float, DataTypeY.Double,
    DataTypeY.RunBool, DataTypeY.RunBool, DataTypeY.RunInt16, DataTypeY.RunFloat, DataTypeY.RunInt32, DataTypeY.RunInt64, DataTypeY.RunFloat, DataTypeY.RunDouble,
    DataTypeY.String, DataTypeY.String,
    DataTypeY.RunBool, DataTypeY.RunInt16, DataTypeY.RunFloat, DataTypeY.RunInt32, DataTypeY.RunFloat, DataTypeY.RunDouble
  };
  public int hdcfat = 8190;

  private UncPath connectedShare;
  private hdcfi settings;
  private int headerValue;
  private long fileLength;
  private int fileVersion;
  private string filePath;
  private hdcfb defaultFormat;
  private QualeliaFileReader reader;
  private readonly byte[] readBuffer;
  private FileStream fileStream;
  private HdStoreId storeId;
  private string userName, password;
  private HdWriterSummary summary;
  private HdStoreConfig storeConfig;

  private bool aborted;
  /// <summary>
  /// Sum of Bytes.Length of the blobs now in the queue; it is added on enqueue and subtracted on
  /// dequeue with the same measure, so it returns to zero when the queue drains.
  /// </summary>
  private long queuedBytes;
  /// <summary>
  /// Written only through the hdcfaz setter, which keeps the first error and drops later ones.
  /// </summary>
  private Exception error;
  private readonly hdcb pool;
  private hdced timeFactory;
  private hdcee lengthFactory;
  /// <summary>
  /// Scratch run lists that are cleared at the start of each conversion; only the write thread uses
  /// them, so they carry no state between items.
  /// </summary>
  private readonly hdcbb<hdcbq, bool> boolRuns;
  private readonly hdcbb<hdcbk, float> floatRuns;
  public int hdcfau = 8191;
  private hdcdz writer;
  /// <summary>
  /// Counts the bytes of queued chunks as the write thread takes them, before any conversion, and
  /// not the bytes read from the file.
  /// </summary>
  private long bytesRead;
  private int bufferPercent;
  private hdcdy writerManager;
  /// <summary>
  /// keepWriter asks to keep the writer after a write; writerActive marks that a kept writer is
  /// still usable; flushing is true while the end of a write waits for the writer buffer to empty.
  /// </summary>
  private bool keepWriter, writerActive, flushing, waitForEmptyBuffer;
  private Thread readThread, writeThread;
  private long startTicks;

  /// <summary>
  /// Sets the file-related fields to their closed values (-1 or empty), makes a 256 KiB read
  /// buffer, a blob pool and a fresh writer manager; nothing is opened until hdcfv or hdcfr is
  /// called.
  /// </summary>
  public hdcfj(HdWriterOrigin writerOrigin)
  {
    origin = writerOrigin;
    connectedShare = null;
    filePath = string.Empty;
    fileLength = -1;
    headerValue = -1;
    fileVersion = -1;
    reader = null;
    defaultFormat = hdcfb.hdcfy;
    fileStream = null;
    readBuffer = new byte[262144];
    summary = null;
    storeId = null;
    storeConfig = null;
    signals = new List<hdcff>();
    queuedBytes = 0;
    aborted = false;
    error = null;
    writer = null;
    bytesRead = 0;
    bufferPercent = 0;
    writerManager = new hdcdy();
    keepWriter = false;
    writerActive = flushing = waitForEmptyBuffer = false;
    timeFactory = null;
    lengthFactory = null;
    pool = new hdcb("DatFileWriterPool", bf, false);
    boolRuns = hdcbb<hdcbq, bool>.hdca(hdcax.hdcc);
    floatRuns = hdcbb<hdcbk, float>.hdca(hdcax.hdcc);
    readThread = null;
    writeThread = null;
  }

  /// <summary>
  /// Stops a running write and waits for it, then closes the file and releases everything,
  /// including the writer; the writerManager check makes a second call after Dispose do nothing.
  /// </summary>
  public void hdcfa()
  {
    if (writerManager != null)
    {
      if (hdcfw())
        hdcfaa();
      CloseFile();
      ResetState();
    }
  }

  /// <summary>
  /// Nulling writerManager after the cleanup is what the public methods test to throw
  /// ObjectDisposedException.
  /// </summary>
  public void Dispose()
  {
    hdcfa();
    writerManager = null;
  }

  #region private methods: connect / disconnect / initialize / dispose

  private void OpenFile(UncPath share, string fileName, string filePassword, bool connect)
  {
    // A failed connect is recorded as an error in the summary but the file is still opened, so the
    // caller sees both messages; summary must be set before this call, and both callers set it
    // first.
    if (connect)
    {
      string message;
      if (hdcbn.hdcb.Connect(share, out message))
        connectedShare = new UncPath(share);
      else
      {
        qualeliaLogger.DebugFormat("Cannot connect to UNC share {0}: {1}", share.Dir, message);
        summary.hdcc(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfm, share.Dir, message)));
      }
    }

    try
    {
      // CloseFile(false) keeps the reader object, so it is reused here and only created the first
      // time.
      if (reader == null)
        reader = new QualeliaFileReader();
      filePath = Path.Combine(share.Dir, fileName);
      reader.Open(filePath, filePassword);
      // All file facts are read in one try block: if any step throws, the error lands in the
      // summary and the fields that were set before the failure keep their values.
      headerValue = -1;
      defaultFormat = hdcfg.hdcfk(reader);
      fileLength = new FileInfo(filePath).Length;
      fileVersion = hdcfg.GetFileVersion(reader);
      fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
    }
    catch (Exception ex)
    {
      qualeliaLogger.DebugFormat("Cannot open file '{0}': {1}", Path.Combine(share.Dir, fileName), ex.Message);
      summary.hdcc(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfi, Path.Combine(share.Dir, fileName), ex.Message)));
    }
  }

  /// <summary>Close dat file, disconnect SMB share, reset variables</summary>
  private void CloseFile(bool disposeReader = true)
  {
    // Runs under syncRoot because ReadData calls it from its finally block while the caller may be
    // resetting; close failures are ignored so cleanup always reaches the share disconnect.
    lock (syncRoot)
    {
      if (reader != null)
      {
        try
        {
          reader.Close();
          if (disposeReader) { reader.Dispose(); reader = null; }
        }
        catch { }
      }

      if (fileStream != null)
      {
        try { fileStream.Close(); fileStream.Dispose(); } catch { }
        fileStream = null;
      }

      fileLength = -1;
      headerValue = -1;
      fileVersion = -1;
      if (connectedShare != null)
      {
        hdcbn.hdcb.Disconnect(connectedShare);
        connectedShare = null;
      }
    }
  }

  /// <summary>Clear resources to prepare for another write, private members</summary>
  private void ResetState(bool releaseWriter = true)
  {
    // Returns every still-queued blob to the pool before clearing the queue, so an aborted write
    // leaves no pool memory checked out; with releaseWriter false the writer and its manager
    // survive for reuse.
    lock (syncRoot)
    {
      summary = null;
      storeId = null;
      storeConfig = null;
      signals.Clear();
      infoFieldSignals.Clear();

      foreach (var item in queue)
        pool.Release(item.hdcfa);
      queue.Clear();
      queuedBytes = 0;

      if (releaseWriter)
      {
        writer = null;
        writerActive = false;
        writerManager.Dispose();
      }
    }
  }

  /// <summary>Get DataTypeY</summary>
  private static DataTypeY GetDataTypeY(hdcfb format, int axisKind)
  {
    // Returns null for the two formats hdcfx and hdcfy, and for an index past the table, which
    // makes CreateSignal drop the channel; CreateSignal passes 1 for equidistant and 3 for other
    // signals, so only the test against 3 matters.
    if (format == hdcfb.hdcfx || format == hdcfb.hdcfy)
      return null;

    int index = (int)format;
    if (axisKind < 3)
    {
      if (index < equidistantTypes.Count)
        return equidistantTypes[index];
    }
    else
    {
      if (index < nonEquidistantTypes.Count)
        return nonEquidistantTypes[index];
    }

    return null;
  }

  /// <summary>Get system-wide module number</summary>
  private int GetModuleNumber(ChannelID id)
  {
    // Invalid ids map to -1 and expression channels to hdcfau; any other module number is shifted
    // by settings.bd, e.g. module 3 with bd 100 gives 103.
    if (!id.Valid)
      return -1;
    if (id.IsExpression)
      return hdcfau;

    return id.ModuleNumber + (settings == null ? 0 : settings.bd);
  }

  /// <summary>Get module name</summary>
  private string GetModuleName(ChannelID id)
  {
    if (!id.Valid)
      return null;
    if (id.IsExpression)
      return Resources.hdcfp;

    QualeliaModuleReader module;
    string name;

    // The name comes from the module's own "name" field; failing that, from the file field
    // "Module_name_<n>", using the unshifted module number in both cases.
    if (reader.Modules.TryGetValue(id.ModuleNumber, out module) && module.InfoFields.TryGetValue("name", out name))
      return name;
    return hdcfg.hdcfa(reader, "Module_name_" + id.ModuleNumber.ToString());
  }

  /// <summary>Get module image</summary>
  private string GetModuleImage(ChannelID id)
  {
    if (!id.Valid)
      return null;
    // Expression channels get a fixed image string; other modules get their "imageIndex" field, or
    // null when it is missing.
    if (id.IsExpression)
      return "33";

    QualeliaModuleReader module;
    string image;

    if (reader.Modules.TryGetValue(id.ModuleNumber, out module) && module.InfoFields.TryGetValue("imageIndex", out image))
      return image;
    return null;
  }

  /// <summary>Get channel's string representation with global module number</summary>
  private string FormatChannelId(ChannelID id)
  {
    if (!id.Valid)
      return null;
    if (id.IsExpression)
      return new ChannelID(hdcfau, id.ExpressionNumber, id.Digital).ToString();

    int moduleOffset = settings == null ? 0 : settings.bd;
    // The offset is added only to format the text and then taken off again, so the id keeps the
    // number it came with.
    id.ModuleNumber += moduleOffset;
    string text = id.ToString();
    id.ModuleNumber -= moduleOffset;

    return text;
  }

  #endregion

  #region private methods: config

  /// <summary>
  /// Builds one store signal for a file channel, or returns null when the channel does not fit the
  /// store: a missing axis, a length axis, an unmapped format, or a camera channel that is not
  /// analog. Text channels and non-equidistant channels get a non-equidistant time axis. The file
  /// format picks the value type through GetDataTypeY. Scaling comes either as gain and offset or
  /// as two ranges kept in hdcfd for ConvertScaled.
  /// </summary>
  private hdcff CreateSignal(QualeliaFileChannelReader channel)
  {
    DataTypeX xType = null;
    LogicalType logicalType = null;

    if (storeConfig.Type == HdStoreType.Time)
    {
      if (channel.HasXBaseType(XBaseType.TimeAxis))
      {
        if (channel.Digital) logicalType = LogicalType.TimeDigital;
        else if (channel.Analog) logicalType = LogicalType.TimeAnalog;
        else if (channel.Text) logicalType = LogicalType.TimeText;
        if (channel.Text || channel.NonEquidistant)
          xType = DataTypeX.NequiTime;
        else
          xType = DataTypeX.EquiTime;
      }
    }
    else if (storeConfig.Type == HdStoreType.Length)
    {
      if (channel.HasXBaseType(XBaseType.LengthAxis))
      {
        if (channel.Digital) logicalType = LogicalType.LengthDigital;
        else if (channel.Analog) logicalType = LogicalType.LengthAnalog;
        else if (channel.Text) logicalType = LogicalType.LengthText;
        if (channel.NonEquidistant)
          xType = DataTypeX.NequiLength;
        else
          xType = DataTypeX.EquiLength;
      }
    }

    if (logicalType == null || xType == null)
      return null;
    if (xType.IsLength())
      return null;

    hdcff signal = new hdcff(channel);
    ChannelID id = channel.GetID();
    string signalId = FormatChannelId(id);

    signal.ao = hdcfg.hdcfl(channel, fileVersion);
    // Channels without their own format fall back to the file's default format found in OpenFile.
    if (signal.ao == hdcfb.hdcfx)
      signal.ao = defaultFormat;

    // Camera channels are accepted only as time-analog channels and are then re-typed as camera
    // signals.
    if (hdcfg.av(channel, "$PDA_Camera"))
    {
      if (logicalType != LogicalType.TimeAnalog)
        return null;
      logicalType = LogicalType.TimeCamera;
    }

    DataTypeY yType = GetDataTypeY(signal.ao, xType.IsEquidistant ? 1 : 3);
    if (yType == null)
      return null;

    // Converts the axis step from seconds to 100 ns ticks, e.g. 0.001 s gives 10000; a step above
    // Int32.MaxValue ticks (about 214.7 s) cannot be stored, so a non-equidistant channel falls
    // back to 0.01 s (100000 ticks) and an equidistant one fails.
    double xBase = Math.Round(channel.GetXBase(xType.IsLength() ? XBaseType.LengthAxis : XBaseType.TimeAxis) * 10000000);
    if (xBase > Int32.MaxValue)
    {
      if (channel.NonEquidistant)
        xBase = Math.Round(0.01 * 10000000);
      else
        throw new Exception(Resources.hdcfl);
    }
    int interval = (int)xBase;
    HdSegmentText text = hdcfg.hdcfn(channel, signal.hdcfa());

    if (storeConfig.Type == HdStoreType.Time)
    {
      signal.hdcfc = new TimeWriterSignal(
        signalId,
        HdWriterProfile.AutoProfile.Id,
        logicalType,
        new DataType(xType, yType),
        xType == DataTypeX.NequiTime ? 125 * 10000 : interval, //  = 125 ms for NEqui
        text
        );
    }
    else if (storeConfig.Type == HdStoreType.Length)
    {
      signal.hdcfc = new LengthWriterSignal(
        signalId,
        logicalType,
        new DataType(xType, yType),
        interval,
        text
        );
    }

    // range
    double first, second;
    string camera;

    // hdcfq gives a linear gain and offset; otherwise hdcfr may give four bounds for a split
    // two-range scaling, which ConvertScaled later applies to raw samples.
    if (hdcfg.hdcfq(channel, signal.ao, out first, out second))
    {
      signal.hdcfc.Gain = first;
      signal.hdcfc.Offset = second;
    }
    else
    {
      double third, fourth;
      if (hdcfg.hdcfr(channel, signal.ao, out first, out second, out third, out fourth))
        signal.hdcfd = new hdcff.o(first, second, third, fourth);
    }

    // visualization range
    if (hdcfg.hdcfo(channel, out first, out second))
    {
      // Invariant culture keeps the decimal point independent of the machine's locale.
      signal.hdcfc.AddInfoField("VISMIN", first.ToString(CultureInfo.InvariantCulture));
      signal.hdcfc.AddInfoField("VISMAX", second.ToString(CultureInfo.InvariantCulture));
    }

    if (hdcfg.hdcfi(channel, "$PDA_Camera", out camera))
    {
      signal.hdcfc.AddInfoField("Camera", camera);
      string videoServer = null;
      QualeliaModuleReader module;
      // The video server comes from the module's capture field, or else from the file-wide field
      // for that module number; it may end up null or empty.
      if (reader.Modules.TryGetValue(id.ModuleNumber, out module))
        module.InfoFields.TryGetValue("Capture.Videoserver", out videoServer);
      if (string.IsNullOrEmpty(videoServer))
        videoServer = hdcfg.hdcfa(reader, string.Format("Module_{0}.CaptureCAM.Videoserver", id.ModuleNumber));
      signal.hdcfc.AddInfoField("VideoServer", videoServer);
    }

    return signal;
  }

  /// <summary>
  /// Assigns each signal its position in the returned array as index an; the write thread tags data
  /// with this index, so the order of signals must not change after this call. The cast holds
  /// because CreateSignal builds the signal type that matches the store type.
  /// </summary>
  private S[] GetSignals<S>() where S : BaseWriterSignal
  {
    ushort index = 0;
    var result = new S[signals.Count];

    foreach (var signal in signals)
    {
      signal.an = index;
      result[index] = (S)signal.hdcfc;
      index++;
    }

    return result;
  }

  private void AddModuleInfo(HdWriterConfig config)
  {
    if (config == null) return;

    string image = null;
    // Each module number is registered on the config once, with its name, while every signal gets
    // a linked MOD field.
    var modules = new HashSet<int>();
    foreach (var signal in signals)
    {
      ChannelID id = signal.hdcfg.GetID();
      int moduleNumber = GetModuleNumber(id);
      if (modules.Add(moduleNumber))
      {
        string moduleName = GetModuleName(id);
        config.AddInfoField("MOD", moduleNumber, moduleName);
        // The image is looked up only when a module is first seen and then applies to the signals
        // that follow.
        image = GetModuleImage(id);
      }
      signal.hdcfc.AddLinkedField("MOD", moduleNumber);
      if (image != null)
        signal.hdcfc.AddInfoField("MOD_T", image);

      if (id.IsSubChannel)
      {
        string connector = hdcfg.hdcfh(signal.hdcfg, "connectorname");
        // For a sub-channel the text is "<module>.<number in module> <connector>", e.g. module 5,
        // number 2 and connector "X1" give "5.2 X1".
        string subModule = string.Format("{0}.{1} {2}", moduleNumber, id.NumberInModule, connector);
        signal.hdcfc.AddInfoField("SUBMOD", subModule);
        signal.hdcfc.AddInfoField("SUBMOD_T", "50");
      }
    }
  }

  /// <summary>
  /// Turns each signal's "group" or "vector" info field (any case) into GRP or 2D entries on the
  /// config and linked fields on the signal. A value such as "3.7" names group 3 at position 7, and
  /// the group's name and image index come from file fields. Any other value is taken as a group
  /// name: a new name gets the next number and position 0, and later signals with the same name
  /// take positions 1, 2, and so on from the group's running count.
  /// </summary>
  private void AddGroupInfo(HdWriterConfig config)
  {
    if (config == null) return;

    var owners = new Dictionary<int, GroupEntry>();
    var names = new Dictionary<string, GroupEntry>();

    foreach (var signal in signals)
    {
      foreach (var field in signal.hdcfg.InfoFields)
      {
        // Both kinds share the owners and names maps, so a group and a vector with the same number
        // or name resolve to the same entry.
        bool isGroup = string.Compare(field.Key, "group", true) == 0;
        bool isVector = !isGroup && string.Compare(field.Key, "vector", true) == 0;
        if (isGroup | isVector)
        {
          string fieldName = isGroup ? "GRP" : "2D";
          string positionName = isGroup ? "GRPOS" : "2DPOS";
          string namePrefix = isGroup ? "group_name_" : "vector_name_";
          string imagePrefix = "Group_imageIndex_";

          GroupEntry group;
          int groupNumber = -1;
          int position = -1;

          string[] parts = field.Value.Split('.');
          if (parts.Length == 2 && Int32.TryParse(parts[0], out groupNumber) && Int32.TryParse(parts[1], out position))
          {
            if (!owners.TryGetValue(groupNumber, out group))
            {
              string groupName = hdcfg.hdcfa(reader, namePrefix + groupNumber.ToString());
              config.AddInfoField(fieldName, groupNumber, groupName);

              int imageIndex = -1;
              string imageText = hdcfg.hdcfa(reader, imagePrefix + groupNumber.ToString());
              // A missing or unparsable image field leaves -1, which is then written as the
              // signal's GRP_T.
              if (!string.IsNullOrEmpty(imageText)) Int32.TryParse(imageText, out imageIndex);

              group = new GroupEntry(groupNumber, groupName, imageIndex);
              owners[groupNumber] = group;
              names[groupName] = group;
            }
          }
          else
          {
            string groupName = field.Value;
            if (!names.TryGetValue(groupName, out group))
            {
              // New name-only groups are numbered by how many names are already known, e.g. the
              // first such name gets 0 unless numbered groups have already added names.
              groupNumber = names.Count;
              position = 0;
              config.AddInfoField(fieldName, groupNumber, groupName);
              group = new GroupEntry(groupNumber, groupName, -1);
              owners[groupNumber] = group;
              names[groupName] = group;
            }
            else
            {
              groupNumber = group.Number;
              position = group.Count;
            }
          }

          signal.hdcfc.AddLinkedField(fieldName, groupNumber);
          signal.hdcfc.AddInfoField(positionName, position.ToString());
          signal.hdcfc.AddInfoField("GRP_T", group.ImageIndex.ToString());
          group.Count++;
        }
      }
    }
  }

  private void AddInfoFieldSignals(HdWriterConfig config)
  {
    // Runs only when the settings turn it on and list fields, and only for time stores whose
    // config is a TimeWriterConfig; a null config fails the cast and returns.
    if (settings == null || !settings.hdcfd || settings.hdcfg == null || settings.hdcfg.Count <= 0)
      return;
    if (storeConfig.Type != HdStoreType.Time)
      return;

    var timeConfig = config as TimeWriterConfig;
    if (timeConfig == null)
      return;

    // A failure to add the module entry is reported but does not stop the fields from being added
    // as signals.
    try { timeConfig.AddInfoField("MOD", settings.hdcfe, settings.hdcff); }
    catch
    {
      summary.Errors.Add(new HdValidationMessage(HdValidationType.Error, Resources.hdcfs));
    }

    var timeSignals = new List<TimeWriterSignal>(timeConfig.Signals);
    foreach (var field in settings.hdcfg)
    {
      // Ids take the form "[<module>:<channel>]", e.g. "[200:1]"; an id that is already taken is
      // reported as an error and skipped, which later makes CreateConfig return null.
      string signalId = string.Format("[{0}:{1}]", settings.hdcfe, field.ChannelNumber);
      var text = new HdSegmentText(field.ChannelName, string.Empty, string.Empty, string.Empty);

      if (timeSignals.Exists(x => x.Id == signalId))
      {
        summary.Errors.Add(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfr, signalId, field.ChannelName)));
        continue;
      }

      var timeSignal = new TimeWriterSignal
        (
        signalId,
        HdWriterProfile.AutoProfile.Id,
        LogicalType.TimeText,
        new DataType(DataTypeX.NequiTime, DataTypeY.String),
        125 * 10000, //  = 125 ms for NEqui 
        text
        );

      timeSignal.AddLinkedField("MOD", settings.hdcfe);
      timeSignals.Add(timeSignal);

      var signal = new hdcff(null);
      signal.hdcfc = timeSignal;
      signal.hdcfe = field;
      signal.ao = hdcfb.hdcfp;
      // The index is the new signal's position in the extended array, which continues right after
      // the channel signals that GetSignals numbered.
      signal.an = (ushort)(timeSignals.Count - 1);
      infoFieldSignals.Add(signal);
    }
    // The config's signal array is replaced because the new signals were collected in a copy.
    timeConfig.Signals = timeSignals.ToArray();
  }

  private TimeRangeUtc GetTimeRange()
  {
    TimeRangeUtc range = TimeRangeUtc.Invalid;
    try
    {
      // Start and end are set in two steps so that a failure while reading the end still keeps the
      // start; any failure leaves a range that IsValid rejects in hdcfv.
      range = new TimeRangeUtc(hdcfg.hdcfe(reader).Ticks, range.StopTicks, true);
      range = new TimeRangeUtc(range.StartTicks, hdcfg.hdcff(reader).Ticks, true);
    }
    catch { }
    return range;
  }

  /// <summary>
  /// Fills signals from every file channel. A channel that throws is recorded as an error with its
  /// id, or "?" when even the id cannot be read, and then skipped. The config is then built for the
  /// store type and given module, group and info-field data. Any error in the summary, including
  /// ones from before this call, makes the result null. Each call adds to signals, so a second call
  /// without ResetState adds the channels again.
  /// </summary>
  private HdWriterConfig CreateConfig()
  {
    headerValue = hdcfg.hdcfb(reader);

    foreach (QualeliaChannelReader channelReader in reader.Channels)
    {
      var channel = (QualeliaFileChannelReader)channelReader;

      try
      {
        hdcff signal = CreateSignal(channel);
        if (signal != null) signals.Add(signal);
      }
      catch (Exception ex)
      {
        string channelId = "?";
        try { channelId = channel.GetID().ToString(); } catch { }
        summary.hdcc(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfh, channelId, ex.Message)));
      }
    }

    HdWriterConfig config = null;

    if (storeConfig.Type == HdStoreType.Time)
      config = new TimeWriterConfig(origin, storeId, GetSignals<TimeWriterSignal>(), new HdWriterProfile[0], reader.StartTime.Ticks, true);
    else if (storeConfig.Type == HdStoreType.Length)
      config = new LengthWriterConfig(origin, storeId, GetSignals<LengthWriterSignal>(), reader.StartTime.Ticks, true);

    if (config == null)
      summary.hdcc(new HdValidationMessage(HdValidationType.Error, Resources.hdcfj));
    else
    {
      AddModuleInfo(config);
      AddGroupInfo(config);
    }
    AddInfoFieldSignals(config);

    if (summary.Errors.Count > 0)
      config = null;
    if (config != null)
    {
      config.Username = userName;
      config.Password = password;
    }

    return config;
  }
  #endregion

  #region public static data members

  /// <summary>Get file time range</summary>
  public static TimeRangeUtc hdcfq(UncPath share, string fileName)
  {
    TimeRangeUtc range = TimeRangeUtc.Invalid;
    try
    {
      var info = QualeliaFileReader.ReadShortFileInfo(Path.Combine(share.Dir, fileName));
      if (info != null && !info.FileIsBusy)
      {
        long offsetMinutes = info.UtcOffset;
        if (!info.UtcOffsetValid)
          offsetMinutes = (long)(info.StartTime - info.StartTime.ToUniversalTime()).TotalMinutes;
        long offsetTicks = offsetMinutes * TimeSpan.TicksPerMinute;
        return new TimeRangeUtc(info.StartTime.Ticks - offsetTicks, info.EndTime.Ticks - offsetTicks, true);
      }
    }
    catch (Exception ex) { qualeliaLogger.DebugFormat("DatFileWriter.ReadHeader failed: {0}", ex); }
    return range;
  }

  #endregion

  #region public data members

  /// <summary>Init for validation only</summary>
  public void hdcfr(UncPath share, string fileName, string filePassword, HdStoreId store, HdStoreType storeType, bool connect = true)
  {
    if (writerManager == null)
      throw new ObjectDisposedException("DatFileWriter");
    if (hdcfw())
      throw new InvalidOperationException("Write in progress");

    CloseFile(false);
    ResetState(false);

    storeId = store;
    summary = new HdWriterSummary(origin, store);
    storeConfig = new HdStoreConfig(store.StoreName, storeType);

    OpenFile(share, fileName, filePassword, connect);
  }

  public Dictionary<string, string> hdcfs()
  {
    var fields = new Dictionary<string, string>();
    try
    {
      // Keeps the first value of a repeated key; any failure, e.g. no open reader, returns what
      // was copied so far.
      foreach (var field in reader.InfoFields)
      {
        if (!fields.ContainsKey(field.Key))
          fields.Add(field.Key, field.Value);
      }
    }
    catch { }
    return fields;
  }

  /// <summary>Get file configuration. Can be canceled with hdcfu()</summary>
  public HdWriterConfig hdcft(hdcfi importSettings = null)
  {
    // The settings are stored before building so that module offsets and info-field signals use
    // them; any exception is turned into a null result.
    settings = importSettings;
    try
    {
      return CreateConfig();
    }
    catch { }
    return null;
  }

  /// <summary>Cancel processing and release resources acquired during initialization</summary>
  public void hdcfu()
  {
    // Keeps both the reader object and the writer, so a later hdcfv can reuse them.
    CloseFile(false);
    ResetState(false);
  }

  /// <summary>
  /// Init for both validation and import
  /// <list type="bullet">
  /// <item><description><paramref name="share"/>: file directory</description></item>
  /// <item><description><paramref name="fileName"/>: file name</description></item>
  /// <item><description><paramref name="filePassword"/>: file password</description></item>
  /// <item><description><paramref name="store"/>: destination store</description></item>
  /// <item><description><paramref name="user"/>: user name</description></item>
  /// <item><description><paramref name="userPassword"/>: password</description></item>
  /// <item><description><paramref name="importSettings"/>: import settings</description></item>
  /// <item><description><paramref name="keep"/>: keep writer for the next import</description></item>
  /// <item><description><paramref name="waitForEmpty"/>: wait for buffer to be empty</description></item>
  /// <item><description><paramref name="connect"/>: connect to UNC share</description></item>
  /// <item><description><paramref name="validator"/>: optional validator</description></item>
  /// </list>
  /// </summary>
  public HdWriterReport hdcfv(UncPath share, string fileName, string filePassword, HdStoreId store, string user, string userPassword, hdcfi importSettings, bool keep = false, bool waitForEmpty = false, bool connect = true, HdValidatorMulti validator = null)
  {
    if (writerManager == null)
      throw new ObjectDisposedException("DatFileWriter");
    if (hdcfw())
      throw new InvalidOperationException("Write in progress");

    aborted = false;
    bytesRead = 0;
    bufferPercent = 0;
    error = null;

    CloseFile(false);
    // A writer kept from the last import survives this reset, but the write-time fields are
    // cleared.
    ResetState(!writerActive);
    storeId = store;
    userName = user;
    password = userPassword;
    settings = importSettings;
    flushing = false;
    keepWriter = keep;
    waitForEmptyBuffer = waitForEmpty;

    summary = new HdWriterSummary(origin, store);

    try
    {
      OpenFile(share, fileName, filePassword, connect);
    }
    catch (Exception ex)
    {
      qualeliaLogger.DebugFormat("Unexpected error: {0}", ex);
      summary.hdcc(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfn, ex.Message)));
    }

    if (summary.Errors.Count == 0)
    {
      TimeRangeUtc range = GetTimeRange();
      if (!range.IsValid())
      {
        qualeliaLogger.DebugFormat("Invalid data range: {0}", range);
        summary.hdcc(new HdValidationMessage(HdValidationType.Error, Resources.hdcft));
      }
    }

    if (summary.Errors.Count == 0)
    {
      using (var client = new hdcda(store.ServerHost, store.ServerPort, true, null, null))
      {
        HdStoreConfig[] configs = client.hdcd();
        if (configs == null)
        {
          qualeliaLogger.DebugFormat("Cannot retrieve store configuration");
          summary.hdcc(new HdValidationMessage(HdValidationType.Error, Resources.hdcfg));
        }
        else
        {
          // The destination is found by store name among the server's configs; a missing name is
          // reported as an unknown store.
          storeConfig = Array.Find(configs, x => x.Name == store.StoreName);
          if (storeConfig == null)
          {
            qualeliaLogger.DebugFormat(string.Format("Unkown destination store: {0}", store));
            summary.hdcc(new HdValidationMessage(HdValidationType.Error, string.Format(Resources.hdcfk, store)));
          }
        }
      }
    }

    if (summary.Errors.Count == 0)
    {
      // A kept writer is reused only if it still exists and its config matches the new one (Equals
      // with true); otherwise it is disposed and a new config is negotiated.
      writerActive &= writer != null;
      HdWriterConfig config = CreateConfig();
      if (writerActive && config != null && !writer.hdcn.Equals(config, true))
      {
        writerActive = false;
        writerManager.Dispose();
        writer = null;
      }
      if (writerActive)
        summary.Activatable = config != null;
      else
      {
        if (config == null)
          config = CreateConfig();
        if (config != null)
        {
          writerManager.StartConfig();
          if (validator == null)
            validator = IgnoreValidator.Instance ?? (IgnoreValidator.Instance = new HdValidatorMulti(HdValidationMessage.Ignore));
          summary = writerManager.SetConfig(config, summary, validator) as HdWriterSummary;
          int attempts = 0;
          // Repeats the negotiation while it is pending or a failure allows another try (hdcb()),
          // answering every conflict with NoSolution each round. The loop ends early only when
          // more than four rounds have run and no conflicts remain.
          while (summary.Result == WriterConfigResult.Pending || (summary.Result == WriterConfigResult.Failure && summary.hdcb()))
          {
            foreach (var conflict in summary.Conflicts)
              conflict.Solution = HdWriterSolution.NoSolution;
            summary = writerManager.SetConfig(config, summary, validator) as HdWriterSummary;
            attempts++;
            if (summary.Conflicts.Count == 0)
            {
              if (attempts > 4)
                break;
            }
          }
          writerManager.EndConfig();
        }
      }
    }

    var report = summary.hdcg();
    if (summary.Result != WriterConfigResult.Success)
    {
      CloseFile();
      ResetState();
    }
    return report;
  }

  /// <summary>Check whether background write task is running</summary>
  public bool hdcfw()
  {
    // True while either thread is running, so a write counts as busy until the writer thread has
    // drained the queue, and not only until the file has been read.
    return (readThread != null && readThread.IsAlive) ||
      (writeThread != null && writeThread.IsAlive);
  }
  public long hdcfaw { get { return bytesRead; } }
  public int hdcfax { get { return bufferPercent; } }
  public bool hdcfx() { return flushing; }

  public Bitrate hdcfay
  {
    get { return writer != null ? writer.Throughput : Bitrate.Zero; }
  }

  /// <summary>
  /// Contains the exception if an error occurs in the background threads.
  /// </summary>
  public Exception hdcfaz
  {
    get { return error; }
    // Keeps the first error only, so the reason a write stopped is not overwritten by "Operation
    // aborted" or by follow-up failures.
    private set
    {
      if (error == null) error = value;
    }
  }

  /// <summary>Run background task synchronously, rethrows exceptions</summary>
  public void hdcfy()
  {
    if (writerManager == null)
      throw new ObjectDisposedException("DatFileWriter");
    if (reader == null)
      throw new InvalidOperationException("Not initialized");
    if (hdcfw())
      throw new InvalidOperationException("Write already in progress");

    hdcfz();
    while (hdcfw())
      Thread.Sleep(50);
    if (error != null)
      throw error;
  }

  /// <summary>Start background task asynchronously</summary>
  public void hdcfz()
  {
    if (writerManager == null)
      throw new ObjectDisposedException("DatFileWriter");
    if (reader == null)
      throw new InvalidOperationException("Not initialized");
    if (hdcfw())
      throw new InvalidOperationException("Write already in progress");

    try
    {
      readThread = new Thread(ReadData); readThread.Name = "DatFileWriter.Read";
      writeThread = new Thread(WriteData); writeThread.Name = "DatFileWriter.Write";
      // The events are reset before either thread starts, so each thread really waits for the
      // other in the handshake.
      readStarted.Reset();
      writeStarted.Reset();
      readThread.Start();
      writeThread.Start();
    }
    catch (Exception ex)
    {
      // If a thread cannot be started, both events are set so a thread that did start does not
      // block, and everything is released.
      aborted = true;
      readStarted.Set();
      writeStarted.Set();
      hdcfaz = ex;
      CloseFile();
      ResetState();
    }
  }

  /// <summary>Abort current write task and wait until it has ended</summary>
  public void hdcfaa()
  {
    if (writerManager == null)
      throw new ObjectDisposedException("DatFileWriter");
    if (!hdcfw())
      throw new InvalidOperationException("Cannot abort because write is not in progress");

    // The flag stops both loops; setting the events frees a thread still waiting in the handshake;
    // the call returns only after both threads have ended.
    aborted = true;
    readStarted.Set();
    writeStarted.Set();
    hdcfaz = new Exception("Operation aborted");
    while (hdcfw())
      Thread.Sleep(50);
  }

  #endregion

  #region private methods: kernel

  /// <summary>
  /// A negative Count marks that many invalid bytes; the count is made positive, the blob is
  /// swapped for a larger pool blob if needed, and it is filled by repeating the byte pattern of
  /// the invalid value: NaN for float and double, false or zero for the integer types.
  /// </summary>
  private unsafe Blob FillInvalid(DataType type, Blob blob)
  {
    blob.Count = -blob.Count;
    if (blob.Count > blob.Bytes.Length)
    {
      pool.Release(blob);
      blob = pool.Acquire(blob.Count, false);
    }

    byte[] pattern = null;
    if (type.Y == DataTypeY.Float) { pattern = BitConverter.GetBytes(Single.NaN); }
    else if (type.Y == DataTypeY.Double) { pattern = BitConverter.GetBytes(Double.NaN); }
    else if (type.Y == DataTypeY.Bool) { pattern = BitConverter.GetBytes(false); }
    else if (type.Y == DataTypeY.Int16) { pattern = BitConverter.GetBytes((Int16)0); }
    else if (type.Y == DataTypeY.Int32) { pattern = BitConverter.GetBytes((Int32)0); }
    else if (type.Y == DataTypeY.Int64) { pattern = BitConverter.GetBytes((Int64)0); }
    unsafe
    {
      fixed (byte* source = pattern)
      fixed (byte* target = blob.Bytes)
      {
        byte* current = target;
        byte* end = current + blob.Count;
        while (current < end)
          for (int j = 0; j < pattern.Length; j++)
            *current++ = *(source + j);
      }
    }
    return blob;
  }

  // collect each signal's data separately
  private void CollectEquidistant(hdcff signal)
  {
    // A start of 0 is used when hdcfb() is true, otherwise the file start plus the chunk's offset
    // hdcfl.
    long start = 0;
    if (!signal.hdcfh.hdcfb())
      start = startTicks + signal.hdcfh.hdcfl;
    var timing = new hdcc(start, signal.hdcfh.hdcfm);

    var data = signal.hdcfh.hdcfd(pool);
    // Empty chunks go straight back to the pool; negative counts are filled in before queueing.
    if (data.Count == 0)
    {
      pool.Release(data);
      return;
    }

    if (data.Count < 0)
      data = FillInvalid(signal.hdcfc.TypeData, data);

    lock (syncRoot)
    {
      // The capacity is counted after FillInvalid, because it may have swapped in a larger blob,
      // so dequeue subtracts the same amount.
      queuedBytes += data.Bytes.Length;
      queue.Enqueue(new hdcfd(signal, timing, data));
    }
  }

  // collect each signal's data separately
  private void CollectNonEquidistant(hdcff signal)
  {
    Blob data = signal.hdcfh.hdcfd(pool);
    if (data.Count == 0)
    {
      pool.Release(data);
      return;
    }

    long time = startTicks + signal.hdcfh.hdcfn;

    lock (syncRoot)
    {
      queuedBytes += data.Bytes.Length;
      queue.Enqueue(new hdcfe(signal, time, data));
    }
  }

  /// <summary>
  /// Turns a signal's pending text run into one queued non-equidistant chunk. Without force, it
  /// flushes only once the run's timing size plus encoded text size passes be / 2 (8192); with
  /// force, any content flushes. The pending run is cleared under the lock so the next text starts
  /// a new one.
  /// </summary>
  private unsafe void FlushText(hdcff signal, bool force)
  {
    if (signal.ap == null)
      return;

    bool flush = false;
    hdcd timing = signal.ap.aq;
    hdcbb<hdcbr, string> values = signal.ap.hdcfc;

    if (force)
      flush = timing.hdcc + values.hdcg > 0;
    else
      flush = timing.hdcc + values.hdcg > be / 2;

    if (flush)
    {
      var data = pool.Acquire(values.hdcg, false);
      bool full = false;
      fixed (byte* start = data.Bytes)
      {
        byte* current = start;
        values.hdcd(ref current, ref full);
      }
      lock (syncRoot)
      {
        queuedBytes += data.Bytes.Length;
        queue.Enqueue(new hdcfe(signal, timing, data));
        signal.ap = null;
      }
    }
  }

  /// <summary>
  /// Reads the next text value of a channel. A trailing NUL is dropped, and the bytes are decoded
  /// as UTF-8 for format hdcfq, otherwise by the string constructor's default. The text is added to
  /// the pending run with its time step from the run's last time. A value whose time lies before
  /// the last one is dropped. When the channel has no more data, the run is flushed in full.
  /// </summary>
  private unsafe void CollectText(hdcff signal)
  {
    Blob data = signal.hdcfh.hdcfd(pool);

    if (data.Count > 0)
    {
      string text = string.Empty;
      long time = startTicks + signal.hdcfh.hdcfn;

      if (data.Bytes[data.Count - 1] == 0)
        data.Count--;
      fixed (byte* bytes = data.Bytes)
      {
        if (signal.ao == hdcfb.hdcfq) text = new string((sbyte*)bytes, 0, data.Count, Encoding.UTF8);
        else text = new string((sbyte*)bytes, 0, data.Count);
      }

      // An empty text is kept while hdcfa() still reports data, and dropped otherwise.
      if (signal.hdcfh.hdcfa() || !string.IsNullOrEmpty(text))
      {
        if (signal.ap == null)
        {
          signal.ap = new hdcff.hdcfb(time);
          signal.ap.hdcfc.Add(text);
        }
        else
        {
          // E.g. a run last stamped at 1000 ticks that gets a text at 1400 adds a step of 400; a
          // text at 900 is ignored.
          long delta = time - signal.ap.hdcfa;
          if (delta >= 0)
          {
            signal.ap.aq.hdcb.hdcc(delta);
            signal.ap.hdcfc.Add(text);
            signal.ap.hdcfa = time;
          }
        }
        FlushText(signal, false);
      }
    }
    pool.Release(data);

    if (!signal.hdcfh.hdcfa())
      FlushText(signal, true);
  }

  /// <summary>
  /// Adds the file info field named by the settings field as one text value at the file start time;
  /// a field the file does not have adds nothing.
  /// </summary>
  private void CollectInfoField(hdcff signal)
  {
    string value;
    if (!reader.InfoFields.TryGetValue(signal.hdcfe.Key, out value))
      return;

    long time = startTicks;
    signal.ap = new hdcff.hdcfb(time);
    signal.ap.hdcfc.Add(value);
    FlushText(signal, true);
  }


  /// <summary>
  /// Collects all channel data for the write thread. Signals with data sit in a sorted set; each
  /// pass takes the smallest by hdcff's own order, queues one chunk and puts it back while it still
  /// has data, so channels interleave. It stops on abort or when no signal has data left, then adds
  /// the info-field signals. It always closes the file at the end, even though the write thread may
  /// still be draining the queue.
  /// </summary>
  private void ReadData()
  {
    try
    {
      readStarted.Set();
      writeStarted.WaitOne();

      var pending = new SortedSet<hdcff>();
      foreach (var signal in signals)
      {
        signal.hdcfh = new hdcfh(signal.hdcfg);
        signal.hdcfh.hdcfc(signal.hdcfc.TypeData.X);
        if (signal.hdcfh.hdcfa())
          pending.Add(signal);
      }
      // Chunk times are offsets from this start, so it must be set before the first Collect call.
      startTicks = hdcfg.hdcfe(reader).Ticks;

      long bufferedUpTo = 0;
      var current = pending.Count == 0 ? null : pending.Min;
      long streamLength = fileStream.Length, bufferLength = readBuffer.Length;
      while (current != null && !aborted)
      {
        // Backpressure: while the queued capacity is at bg (32 MiB) or more, the reader sleeps 5
        // ms and lets the writer catch up.
        if (queuedBytes < bg)
        {
          // The signal is taken out before its reader moves on, because its position changes and a
          // SortedSet must not hold an element whose order changes.
          pending.Remove(pending.Min);
          long position = (long)current.hdcfh.hdcfk;

          // never read the entire file into memory
          if (position + be > bufferedUpTo && streamLength >= position + bufferLength)
          {
            fileStream.Seek(position, SeekOrigin.Begin);
            fileStream.Read(readBuffer, 0, readBuffer.Length);
            bufferedUpTo = fileStream.Position;
          }

          if (current.hdcfc.TypeData.X == DataTypeX.EquiTime)
            CollectEquidistant(current);
          else if (current.hdcfc.TypeData.X == DataTypeX.NequiTime)
          {
            if (current.hdcfc.TypeData.Y.IsString())
              CollectText(current);
            else
              CollectNonEquidistant(current);
          }

          if (current.hdcfh.hdcfa())
            pending.Add(current);
          else
            current.hdcfh.hdcfe();
          current = pending.Count == 0 ? null : pending.Min;
        }
        else
          Thread.Sleep(5);
      }

      if (infoFieldSignals.Count > 0 && !aborted)
      {
        foreach (var signal in infoFieldSignals)
          CollectInfoField(signal);
      }
    }
    catch (System.Runtime.InteropServices.COMException)
    {
      // COM failures, which the file reader can raise, are reported with a fixed resource message
      // instead of the raw exception.
      aborted = true;
      hdcfaz = new Exception(Resources.hdcfo);
    }
    catch (Exception ex)
    {
      aborted = true;
      hdcfaz = ex;
    }
    finally
    {
      CloseFile();
    }
  }

  /// <summary>
  /// Decodes 16-bit digital words: the low 14 bits give a run length and the value is true only
  /// when both top bits are set. A run longer than the maximum run length hdcbq.hdcd is split into
  /// full runs plus a remainder, e.g. 600 with a maximum of 255 gives 255, 255 and 90. The runs are
  /// then encoded into a new pool blob that replaces the item's data.
  /// </summary>
  private unsafe void ConvertDigital(hdcfc item)
  {
    boolRuns.hdcm();
    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      var current = (ushort*)(bytes + item.hdcfa.Offset);
      var end = current + item.hdcfa.Count / 2;
      while (current < end)
      {
        int length = (*current) & 16383;
        bool value = ((*current) & 49152) == 49152;

        while (length > hdcbq.hdcd)
        {
          boolRuns.Add(new hdcbq(hdcbq.hdcd, value));
          length -= hdcbq.hdcd;
        }
        if (length > 0)
          boolRuns.Add(new hdcbq((byte)length, value));

        ++current;
      }
    }

    var result = pool.Acquire(boolRuns.hdcg, false);
    bool full = false;
    fixed (byte* bytes = result.Bytes)
    {
      var target = bytes + result.Offset;
      boolRuns.hdcd(ref target, ref full);
    }

    pool.Release(item.hdcfa);
    item.hdcfa = result;
  }

  /// <summary>
  /// Maps raw 16-bit samples to floats across two ranges. The lowest bit picks the range: when it
  /// is set, it is cleared and the value falls in the upper range (hdcfc to hdcfd), otherwise in
  /// the lower range (hdcfa to hdcfb). Each range spans 65535 steps from raw -32768, e.g. a lower
  /// range of 0 to 10 maps -32768 to 0 and 32766 to about 9.9998.
  /// </summary>
  private unsafe void ConvertScaled(hdcfc item)
  {
    int raw;
    float value;
    byte count = 1;
    hdcfb format = item.hdcfb.ao;
    hdcff.o range = item.hdcfb.hdcfd;

    double lowStep = (range.hdcfb - range.hdcfa) / 65535.0;
    double highStep = (range.hdcfd - range.hdcfc) / 65535.0;
    floatRuns.hdcm();

    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      var current = bytes + item.hdcfa.Offset;
      var end = current + item.hdcfa.Count;
      // Format hdcfc has plain 2-byte samples, each counted once; the other formats have a count
      // byte before each sample, which matches the output of ExpandRuns for hdcft.
      int step = format == hdcfb.hdcfc ? 2 : 3;
      while (end - current >= step)
      {
        if (format == hdcfb.hdcfc) { raw = *((short*)current); }
        else { count = *current; raw = *((short*)(current + 1)); }
        if ((raw & 1) != 0)
        {
          raw ^= 1;
          value = (float)(range.hdcfc + (raw + 32768) * highStep);
        }
        else
          value = (float)(range.hdcfa + (raw + 32768) * lowStep);
        floatRuns.Add(new hdcbk(count, value));
        current += (format == hdcfb.hdcfc ? 2 : 3);
      }
    }

    var result = pool.Acquire(floatRuns.hdcg, false);
    bool full = false;
    fixed (byte* bytes = result.Bytes)
    {
      var target = bytes + result.Offset;
      floatRuns.hdcd(ref target, ref full);
    }

    pool.Release(item.hdcfa);
    item.hdcfa = result;
  }

  /// <summary>
  /// Clears bit 7 of the first byte of each 5-byte entry and leaves the other four bytes as they
  /// are.
  /// </summary>
  private unsafe void ClearFlagBits(hdcfc item)
  {
    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      var current = bytes + item.hdcfa.Offset;
      var end = current + item.hdcfa.Count;
      while (current < end)
      {
        *current = (byte)((*current) & 127);
        current += 5;
      }
    }
  }

  /// <summary>
  /// Rewrites run-coded samples so that every entry is a count byte followed by one value. A head
  /// with bit 7 set holds head &amp; 0x7f single values. 0x7f is one value followed by a 16-bit
  /// count. Any other head is a count followed by one value. A first pass sizes the output and
  /// stops before an incomplete last entry; if no compressed head is found the data is kept as is.
  /// </summary>
  private unsafe void ExpandRuns(hdcfc item, int valueSize)
  {
    int size = 0;
    bool compressed = false;
    int valueCount = 0;

    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      var current = bytes + item.hdcfa.Offset;
      var end = current + item.hdcfa.Count;

      while (current < end)
      {
        byte head = *current;
        long entryLength;
        if ((head & 0x80) != 0)
          entryLength = 1 + (long)(head & 0x7f) * valueSize;
        else if (head == 0x7f)
          entryLength = valueSize + 3;
        else
          entryLength = valueSize + 1;
        if (entryLength > end - current) // incomplete entry at the end of the data
        {
          end = current;
          break;
        }

        if ((head & 0x80) != 0) // rle run
        {
          compressed = true;
          int runLength = head & 0x7f;
          // E.g. head 0x83 with 4-byte values takes 13 input bytes and expands to 3 entries of 5
          // bytes, 15 in all.
          size += runLength * (valueSize + 1);
          current += 1 + runLength * valueSize;
          valueCount += runLength;
        }
        else if (head == 0x7f) // 2byte length
        {
          compressed = true;
          int runLength = *((ushort*)(current + 1 + valueSize));
          // A 16-bit count is split into entries of at most 255, e.g. 600 gives (600 + 254) / 255
          // = 3 entries: 255, 255 and 90.
          size += ((runLength + 254) / 255) * (valueSize + 1);
          current += valueSize + 3;
          valueCount += runLength;
        }
        else
        {
          size += valueSize + 1;
          current += valueSize + 1;
          valueCount += head;
        }
      }

      if (!compressed) // no compressed runs
        return;

      var result = pool.Acquire(size, false);

      // post-process
      fixed (byte* target = result.Bytes)
      {
        var output = target + result.Offset;
        var input = bytes + item.hdcfa.Offset;
        while (input < end)
        {
          byte head = *input;
          if ((head & 0x80) != 0) // compressed
          {
            int runLength = head & 0x7f;
            input++;
            for (int n = 0; n < runLength; output += valueSize, input += valueSize, n++)
            {
              *output++ = 1;
              switch (valueSize)
              {
                case 2: *((short*)output) = *((short*)input); break;
                case 4: *((int*)output) = *((int*)input); break;
                case 8: *((long*)output) = *((long*)input); break;
              }
            }
          }
          else if (head == 0x7f) // 2byte length
          {
            compressed = true;
            int remaining = *((ushort*)(input + 1 + valueSize));
            input++;
            while (remaining >= 255)
            {
              *output++ = 255;
              switch (valueSize)
              {
                case 2: *((short*)output) = *((short*)input); break;
                case 4: *((int*)output) = *((int*)input); break;
                case 8: *((long*)output) = *((long*)input); break;
              }
              output += valueSize;
              remaining -= 255;
            }
            if (remaining > 0)
            {
              *output++ = (byte)remaining;
              switch (valueSize)
              {
                case 2: *((short*)output) = *((short*)input); break;
                case 4: *((int*)output) = *((int*)input); break;
                case 8: *((long*)output) = *((long*)input); break;
              }
              output += valueSize;
            }
            input += valueSize + 2;
          }
          else
          {
            *output++ = *input++;
            switch (valueSize)
            {
              case 2: *((short*)output) = *((short*)input); break;
              case 4: *((int*)output) = *((int*)input); break;
              case 8: *((long*)output) = *((long*)input); break;
            }
            output += valueSize;
            input += valueSize;
          }
        }
      }

      pool.Release(item.hdcfa);
      item.hdcfa = result;
    }
  }

  /// <summary>
  /// Like ConvertDigital, but a word whose top two bits are both set packs single bits instead of a
  /// run. Bits 10 to 13 give how many low bits are used, read from the highest down, and equal
  /// neighbours are merged. For example, 52229 (top bits set, count 3, bits 101) gives true, false,
  /// true as three runs. For other words the value is true only when the top bits are 01.
  /// </summary>
  private unsafe void ConvertPackedDigital(hdcfc item)
  {
    boolRuns.hdcm();

    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      var current = (ushort*)(bytes + item.hdcfa.Offset);
      var end = current + item.hdcfa.Count / 2;
      while (current < end)
      {
        if (((*current >> 14) & 3) == 3) // packed bits
        {
          int bitCount = (*current >> 10) & 0xf;
          ushort mask = (ushort)(1 << (bitCount - 1));
          var run = new hdcbq(1, ((*current) & mask) != 0);
          mask >>= 1;
          while (mask != 0)
          {
            bool value = ((*current) & mask) != 0;
            if (value == run.hdcq)
              run.hdcr++;
            else
            {
              boolRuns.Add(run);
              run = new hdcbq(1, value);
            }
            mask >>= 1;
          }
          boolRuns.Add(run);
        }
        else // uncompressed
        {
          int length = (*current) & 16383;
          bool value = ((*current) & 49152) == 16384;

          while (length > hdcbq.hdcd)
          {
            boolRuns.Add(new hdcbq(hdcbq.hdcd, value));
            length -= hdcbq.hdcd;
          }
          if (length > 0)
            boolRuns.Add(new hdcbq((byte)length, value));
        }

        ++current;
      }
    }

    var result = pool.Acquire(boolRuns.hdcg, false);
    bool full = false;
    fixed (byte* bytes = result.Bytes)
    {
      var target = bytes + result.Offset;
      boolRuns.hdcd(ref target, ref full);
    }

    pool.Release(item.hdcfa);
    item.hdcfa = result;
  }

  /// <summary>
  /// Scales a file time step by 10 before it is added to the timing.
  /// </summary>
  private static uint ToTicks(uint value)
  {
    return value * 10;
  }

  /// <summary>
  /// Rewrites non-equidistant samples as an Rle3 value block plus time steps. The sample struct is
  /// chosen by the signal's value type, and each sample's time step from the one before is added to
  /// the item's timing. Steps of zero, such as the first sample at time 0 or repeated times, add no
  /// step but still add the value. E.g. times 0, 5, 5 and 12 add 50 and 70. The signal's type is
  /// switched to the Rle3 variant. Other value types leave the item as it is.
  /// </summary>
  private unsafe void ConvertToRle3(hdcfe item)
  {
    hdcay encoder = null;
    uint lastTime = 0, delta;
    fixed (byte* bytes = item.hdcfa.Bytes)
    {
      DataTypeY yType = item.hdcfb.hdcfc.TypeData.Y;
      if (yType.IsFloat())
      {
        var sample = (hdcfl*)bytes;
        // The encoder is sized for as many samples as fit in the whole buffer, not only in the
        // Count bytes in use.
        hdcr values = new hdcr(item.hdcfa.Bytes.Length / sizeof(hdcfl));
        encoder = values;
        while (((long)((byte*)sample - bytes)) < item.hdcfa.Count)
        {
          delta = (*sample).hdcfe - lastTime;
          if (delta > 0)
            item.hdcfc.hdcb.hdcc(ToTicks(delta));
          lastTime = (*sample).hdcfe;
          values.Add((*sample).hdcfc);
          sample++;
        }
        item.hdcfb.hdcfc.TypeData = new DataType(DataTypeX.NequiTime, DataTypeY.Rle3Float);
      }
      else if (yType.IsDouble())
      {
        var sample = (hdcfm*)bytes;
        hdcad values = new hdcad(item.hdcfa.Bytes.Length / sizeof(hdcfm));
        encoder = values;
        while (((long)((byte*)sample - bytes)) < item.hdcfa.Count)
        {
          delta = (*sample).hdcfe - lastTime;
          if (delta > 0)
            item.hdcfc.hdcb.hdcc(ToTicks(delta));
          lastTime = (*sample).hdcfe;
          values.Add((*sample).hdcfc);
          sample++;
        }
        item.hdcfb.hdcfc.TypeData = new DataType(DataTypeX.NequiTime, DataTypeY.Rle3Double);
      }
      else if (yType.IsInt16())
      {
        var sample = (hdcfn*)bytes;
        hdcx values = new hdcx(item.hdcfa.Bytes.Length / sizeof(hdcfn));
        encoder = values;
        while (((long)((byte*)sample - bytes)) < item.hdcfa.Count)
        {
          delta = (*sample).hdcfe - lastTime;
          if (delta > 0)
            item.hdcfc.hdcb.hdcc(ToTicks(delta));
          lastTime = (*sample).hdcfe;
          values.Add((*sample).hdcfc);
          sample++;
        }
        item.hdcfb.hdcfc.TypeData = new DataType(DataTypeX.NequiTime, DataTypeY.Rle3Int16);
      }
      else if (yType.IsInt32())
      {
        var sample = (hdcfo*)bytes;
        hdcu values = new hdcu(item.hdcfa.Bytes.Length / sizeof(hdcfo));
        encoder = values;
        while (((long)((byte*)sample - bytes)) < item.hdcfa.Count)
        {
          delta = (*sample).hdcfe - lastTime;
          if (delta > 0)
            item.hdcfc.hdcb.hdcc(ToTicks(delta));
          lastTime = (*sample).hdcfe;
          values.Add((int)(*sample).hdcfc);
          sample++;
        }
        item.hdcfb.hdcfc.TypeData = new DataType(DataTypeX.NequiTime, DataTypeY.Rle3Int32);
      }
      else if (yType.IsBool())
      {
        var sample = (hdcfp*)bytes;
        hdcak values = new hdcak(item.hdcfa.Bytes.Length / sizeof(hdcfp));
        encoder = values;
        while (((long)((byte*)sample - bytes)) < item.hdcfa.Count)
        {
          delta = (*sample).hdcfe - lastTime;
          if (delta > 0)
            item.hdcfc.hdcb.hdcc(ToTicks(delta));
          lastTime = (*sample).hdcfe;
          values.Add((*sample).hdcfb);
          sample++;
        }
        item.hdcfb.hdcfc.TypeData = new DataType(DataTypeX.NequiTime, DataTypeY.Rle3Bool);
      }
    }

    if (encoder == null)
      return;

    var result = pool.Acquire(encoder.hdcg, false);
    bool full;
    int written;
    encoder.hdcf(result.Bytes, result.Offset, out full, out written);
    pool.Release(item.hdcfa);
    item.hdcfa = result;
  }

  /// <summary>
  /// Consumes the queue until the reader has ended and the queue is empty, or until an abort. A new
  /// writer is created only when none is kept, and the data factory is created once and reused
  /// across imports. Each chunk is converted by file format, handed to the factory with its signal
  /// index, and written in blocks once the factory holds more than 65536. At the end the rest is
  /// flushed and, if asked, the writer buffer is waited on until it is empty. The writer is kept
  /// only when asked and no error occurred.
  /// </summary>
  private void WriteData()
  {
    try
    {
      writeStarted.Set();
      readStarted.WaitOne();

      if (!aborted)
      {
        // A writer is created only when there is something to write; with an empty file and a
        // finished reader, writer stays null and the check below fails the import.
        if (readThread.IsAlive || queue.Count > 0)
        {
          if (!writerActive)
          {
            writerManager.StartCreate();
            writer = writerManager.CreateWriter(summary, true, IgnoreValidator.Instance ?? (IgnoreValidator.Instance = new HdValidatorMulti(HdValidationMessage.Ignore))) as hdcdz;
            writerManager.EndCreate();
          }
        }
      }

      if (writer == null || writer.Status != HdWriterStatus.Success)
        throw new Exception("Failed to activate writer configuration");

      writer.hdce(new HdValidationMessage(HdValidationType.Info, string.Format("start import '{0}'", filePath)));

      bool dequeued;
      DataTypeX xType;
      hdcfb format;
      hdcfc item = null;

      if (storeConfig.Type == HdStoreType.Time)
      {
        if (timeFactory == null)
        {
          timeFactory = new hdced(pool) { hdca = hdced.WriteMode.hdch };
          ((hdcec)timeFactory).hdck = writer.WriteVersion;
        }
      }
      else if (storeConfig.Type == HdStoreType.Length)
      {
        if (lengthFactory == null)
        {
          lengthFactory = new hdcee(pool);
          ((hdcec)lengthFactory).hdck = writer.WriteVersion;
        }
      }
      else
        throw new Exception("Failed to create data factory");

      do
      {
        dequeued = false;
        lock (syncRoot)
        {
          if (queue.Count > 0)
          {
            dequeued = true;
            item = queue.Dequeue();
            // Uses the same Bytes.Length that the enqueue added, so that queuedBytes returns to
            // zero.
            queuedBytes -= item.hdcfa.Bytes.Length;
          }
        }

        if (dequeued)
        {
          try
          {
            hdcff signal = item.hdcfb;
            format = signal.ao;
            xType = signal.hdcfc.TypeData.X;
            bytesRead += item.hdcfa.Count;

            switch (format)
            {
              case hdcfb.hdcfi: ConvertDigital(item); break;
              case hdcfb.hdcfc:
              case hdcfb.hdcfk: ConvertScaled(item); break;
              case hdcfb.hdcfl: ClearFlagBits(item); break;
              case hdcfb.hdcfr: ConvertPackedDigital(item); break;
              case hdcfb.hdcfs:
                ExpandRuns(item, 2); break;
              case hdcfb.hdcfu:
              case hdcfb.hdcfv:
                ExpandRuns(item, 4); break;
              case hdcfb.hdcfw:
                ExpandRuns(item, 8); break;
              case hdcfb.hdcft:
                ExpandRuns(item, 2); ConvertScaled(item); break;
            }

            // The segment is rebuilt after conversion because each converter may replace the
            // item's blob.
            var segment = new ArraySegment<byte>(item.hdcfa.Bytes, item.hdcfa.Offset, item.hdcfa.Count);
            if (xType == DataTypeX.EquiTime)
              timeFactory.hdch(signal.hdcfc.TypeData, signal.an, ((hdcfd)item).hdcfc, segment);

            else if (xType == DataTypeX.NequiTime)
            {
              if (!signal.hdcfc.TypeData.Y.IsString())
              {
                var nonEquidistant = item as hdcfe;
                ConvertToRle3(nonEquidistant);
                segment = new ArraySegment<byte>(item.hdcfa.Bytes, item.hdcfa.Offset, item.hdcfa.Count);
              }
              timeFactory.hdci(signal.hdcfc.TypeData, signal.an, ((hdcfe)item).hdcfc, segment);
            }

            if (xType.IsTime())
            {
              // Data is only taken from the factory once it holds more than 65536, so writes go in
              // large blocks rather than per chunk.
              if (timeFactory.hdck() > 65536)
              {
                var data = timeFactory.hdcp(false);
                try
                {
                  // A positive bitrate limit in the settings makes the write wait in 50 ms steps
                  // until the writer's throughput falls to the limit.
                  float limit = settings.bc.Bps;
                  if (limit > Bitrate.Zero.Bps)
                  {
                    while (writer.Throughput.Bps > settings.bc.Bps)
                      Thread.Sleep(50);
                  }
                  bufferPercent = writer.Write(data);
                  if (writer.Status == HdWriterStatus.Error)
                    throw new Exception(writer.ErrorStatusMessage);

                  // wait until the buffer is at most a quarter full
                  if (bufferPercent > 50)
                  {
                    // Above 50 % fill the writer waits until the buffer is at most 25 % full; the
                    // delay grows from 50 to 249 ms, so the wait ends after at most 10 ms plus
                    // 29900 ms even if the buffer stays full.
                    int delay = 50;
                    Thread.Sleep(10);
                    bufferPercent = writer.BufferPct;
                    while (bufferPercent > 25 && writer.Status == HdWriterStatus.Success && delay < 250)
                    {
                      Thread.Sleep(delay++);
                      bufferPercent = writer.BufferPct;
                    }
                  }
                }
                finally
                {
                  // Each block taken from the factory is handed back in finally, so a failed write
                  // still returns it.
                  timeFactory.hddi(data);
                }
              }
            }
          }
          finally
          {
            // Every dequeued blob, whether the original or a converted replacement, goes back to
            // the pool here.
            pool.Release(item.hdcfa);
          }
        }
        else
          Thread.Sleep(5);
      }
      while (!aborted && (readThread.IsAlive || queue.Count > 0));

      if (!aborted)
      {
        // The final call with true flushes whatever the factory still holds below the 65536 block
        // threshold.
        if (timeFactory != null && timeFactory.hdcj())
        {
          var data = timeFactory.hdcp(true);
          try
          {
            bufferPercent = writer.Write(data);
          }
          finally
          {
            timeFactory.hddi(data);
          }
        }

        if (waitForEmptyBuffer)
        {
          // flushing lets hdcfx() show callers that the data is all sent and only the writer
          // buffer is still emptying; it is polled every 200 ms until empty or until the writer
          // stops reporting success.
          flushing = true;
          bufferPercent = writer.BufferPct;
          while (bufferPercent > 0 && writer.Status == HdWriterStatus.Success)
          {
            Thread.Sleep(200);
            bufferPercent = writer.BufferPct;
          }
        }
      }
    }
    catch (Exception ex)
    {
      aborted = true;
      hdcfaz = ex;
    }

    writer?.hdce(new HdValidationMessage(HdValidationType.Info, string.Format("import '{0}' {1}", filePath, hdcfaz == null ? "succeeded" : "failed (" + hdcfaz.Message + ")")));
    flushing = false;
    timeFactory?.hddh();
    lengthFactory?.hddh();
    // The writer is kept for the next hdcfv only when asked and no error occurred; otherwise
    // ResetState releases it here.
    writerActive = keepWriter;
    ResetState(hdcfaz != null || !keepWriter);
  }

  #endregion

  /// <summary>
  /// Matches equidistantTypes index for index, with Rle3 value types; it is declared here, but it
  /// is only read by GetDataTypeY after type initialization, so its position in the class does not
  /// matter.
  /// </summary>
  private static readonly List<DataTypeY> nonEquidistantTypes = new List<DataTypeY>() {
    DataTypeY.Rle3Bool, DataTypeY.Rle3Int16, DataTypeY.Rle3Float, DataTypeY.Rle3Int32, DataTypeY.Rle3Int64, DataTypeY.Rle3Float, DataTypeY.Rle3Double,
    DataTypeY.Rle3Bool, DataTypeY.Rle3Bool, DataTypeY.Rle3Int16, DataTypeY.Rle3Float, DataTypeY.Rle3Int32, DataTypeY.Rle3Int64, DataTypeY.Rle3Float, DataTypeY.Rle3Double,
    DataTypeY.String, DataTypeY.String,
    DataTypeY.Rle3Bool, DataTypeY.Rle3Int16, DataTypeY.Rle3Float, DataTypeY.Rle3Int32, DataTypeY.Rle3Float, DataTypeY.Rle3Double
  };
}
