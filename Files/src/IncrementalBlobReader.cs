//  Helper class to write hd segment incremental - single thread!

using qualelia.HD.Common;
using qualelia.nordaVo;
using qualelia.Logging;
using System;
using System.Reflection;

/// <summary>
/// Reads a channel's blob incrementally through three non-public methods of the channel reader,
/// bound once as delegates. Init must run before reads through incrementalRead, and Stop ends the
/// read and resets the size.
/// </summary>
internal class IncrementalBlobReader
{
    private delegate ulong InitReadHandler(XBaseType a, bool b, out float c, out float d);
    private delegate void StopReadHandler();
    internal unsafe delegate ulong ReadHandler(void* a, int b, out int c, out long d);

    private ulong blobSize;
    private bool endReached;
    private int blockSize;
    private float interval;
    private float startOffset;
    private qualelia.HD.Common.DataTypeX dataType;

    private long position;

    private readonly InitReadHandler initRead;
    internal readonly ReadHandler incrementalRead;
    private readonly StopReadHandler stopRead;

    public IncrementalBlobReader(QualeliaFileChannelReader a)
    {
        blobSize = 0;
        position = 0;
        interval = float.NaN;
        startOffset = float.NaN;

        dataType = qualelia.HD.Common.DataTypeX.EquiTime;
        blockSize = hdcfj.be;

        // With a null reader all delegates stay null, so Init does nothing and Stop only resets
        // blobSize. Otherwise each method is found by name and bound, and CreateDelegate throws if
        // one is missing or its signature does not match.
        if (a != null)
        {
            BindingFlags al = BindingFlags.NonPublic | BindingFlags.Instance;
            initRead = System.Delegate.CreateDelegate(typeof(InitReadHandler), a, a.GetType().GetMethod("InitIncrementalBlobRead", al)) as InitReadHandler;
            incrementalRead = System.Delegate.CreateDelegate(typeof(ReadHandler), a, a.GetType().GetMethod("IncrementalBlobRead", al)) as ReadHandler;
            stopRead = System.Delegate.CreateDelegate(typeof(StopReadHandler), a, a.GetType().GetMethod("StopIncrementalBlobRead", al)) as StopReadHandler;
        }
    }

    /// <summary>
    /// A size of 0 means Init has not run, has failed, or Stop was called.
    /// </summary>
    public bool IsInitialized()
    {
        return blobSize != 0;
    }

    public bool IsEndReached()
    {
        return endReached;
    }

    /// <summary>
    /// An unknown size is reported as ulong.MaxValue rather than 0.
    /// </summary>
    public ulong BlobSize => (blobSize != 0) ? blobSize : ulong.MaxValue;

    /// <summary>
    /// Converts the float offset: seconds to ticks for EquiTime (0.5 gives 5,000,000), times 1000
    /// for EquiLength, and 0 for any other data type; Interval follows the same rule.
    /// </summary>
    public long StartOffset =>
        (dataType == qualelia.HD.Common.DataTypeX.EquiTime) ? (long)(startOffset * TimeSpan.FromSeconds(1.0).Ticks) :
        (dataType == qualelia.HD.Common.DataTypeX.EquiLength) ? (long)(startOffset * 1000.0f) : 0;

    public int Interval =>
        (dataType == qualelia.HD.Common.DataTypeX.EquiTime) ? (int)(interval * TimeSpan.FromSeconds(1.0).Ticks) :
        (dataType == qualelia.HD.Common.DataTypeX.EquiLength) ? (int)(interval * 1000.0f) : 0;

    public long PositionTicks => position * 10;

    public void Init(qualelia.HD.Common.DataTypeX a)
    {
        if (initRead == null)
            return;

        dataType = a;

        try
        {
            // Only NequiTime and NequiLength request non-equidistant reading. The base type is
            // Time or Length, else X4.
            bool b = dataType == qualelia.HD.Common.DataTypeX.NequiTime || dataType == qualelia.HD.Common.DataTypeX.NequiLength;
            XBaseType c = XBaseType.X4;
            if (dataType.IsTime()) c = XBaseType.Time;
            else if (dataType.IsLength()) c = XBaseType.Length;

            blobSize = initRead(c, b, out interval, out startOffset);
        }
        catch (System.Runtime.InteropServices.COMException)
        {
            //com exception, throw this on to be checked in running upload
            throw;
        }
        catch (Exception e)
        {
            // Other failures are logged and leave the reader uninitialized, while COMExceptions
            // propagate to the caller.
            blobSize = 0;
            qualeliaLogger.Log(e);
        }
    }

    public void Stop()
    {
        if (stopRead != null)
        {
            try
            {
                stopRead();
            }
            catch (Exception e)
            {
                qualeliaLogger.Log(e);
            }
        }
        // Reset happens even when stopRead throws or is absent, so IsInitialized turns false.
        blobSize = 0;
    }
}
