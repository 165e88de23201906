using qualelia.HD.Common;
using qualelia.HD.Core;
using qualelia.nordaVo;

/// <summary>
/// Reads the sample bytes of one channel block by block for the importer: timing of the
/// channel (first sample offset, spacing), the time of the block read last and the file offset
/// the next block starts at.
/// </summary>
internal class hdcfh
{
    private readonly IncrementalBlobReader reader;
    private ulong remaining;
    private bool continued;
    private bool ended;
    private long positionMicroseconds;
    private ulong nextOffset;

    public hdcfh(QualeliaFileChannelReader channel)
    {
        reader = new IncrementalBlobReader(channel);
    }

    /// <summary>
    /// Whether blocks are left to read.
    /// </summary>
    public bool hdcfa()
    {
        return reader.IsInitialized() && !ended && remaining > 0;
    }

    /// <summary>
    /// Whether the next block continues the one read before (false for the first block).
    /// </summary>
    public bool hdcfb()
    {
        return continued;
    }

    /// <summary>
    /// Starts reading the samples stored for the x axis type.
    /// </summary>
    public void hdcfc(DataTypeX type)
    {
        reader.Init(type);
        remaining = reader.IsInitialized() ? reader.BlobSize : 0;
        continued = false;
        ended = false;
    }

    /// <summary>
    /// The next block, at most hdcfj.be bytes; Count is 0 at the end.
    /// </summary>
    public unsafe Blob hdcfd(hdcb pool)
    {
        Blob blob = pool.Acquire(hdcfj.be, false);
        int read = 0;
        long start = 0;
        if (hdcfa())
        {
            fixed (byte* bytes = blob.Bytes)
                nextOffset = reader.incrementalRead(bytes, hdcfj.be, out read, out start);
        }
        blob.Count = read;
        positionMicroseconds = start;
        remaining = read <= 0 || (ulong)read >= remaining ? 0 : remaining - (ulong)read;
        ended |= read == 0;
        continued = true;
        return blob;
    }

    /// <summary>
    /// Ends the reading.
    /// </summary>
    public void hdcfe()
    {
        reader.Stop();
        ended = true;
    }

    /// <summary>
    /// File offset at which the next block starts.
    /// </summary>
    public ulong hdcfk => nextOffset;

    /// <summary>
    /// Time of the channel's first sample after the file start, in ticks.
    /// </summary>
    public long hdcfl => reader.StartOffset;

    /// <summary>
    /// Sample spacing in ticks.
    /// </summary>
    public int hdcfm => reader.Interval;

    /// <summary>
    /// Time of the block read last after the file start, in ticks.
    /// </summary>
    public long hdcfn => positionMicroseconds * 10;
}
