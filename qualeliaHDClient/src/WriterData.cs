using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using qualelia.HD.Common;
using qualelia.HD.Core;

namespace qualelia.HD.Core
{
    /// <summary>
    /// A byte buffer from a pool: Count bytes from Offset on are in use. A negative Count marks a
    /// gap of that many bytes without valid samples.
    /// </summary>
    public class Blob
    {
        public byte[] Bytes;
        public int Offset;
        public int Count;

        public Blob(byte[] bytes)
        {
            Bytes = bytes;
        }
    }
}

/// <summary>
/// Pool of byte buffers: released buffers are handed out again while the pool keeps at most
/// maxBytes of them.
/// </summary>
public class hdcb
{
    private readonly long maxBytes;
    private readonly bool clearOnRelease;
    private readonly List<byte[]> free = new List<byte[]>();
    private long freeBytes;

    public hdcb(string name, long maxBytes, bool clearOnRelease)
    {
        this.maxBytes = maxBytes;
        this.clearOnRelease = clearOnRelease;
    }

    /// <summary>
    /// A buffer of at least size bytes with Count = size; cleared when asked.
    /// </summary>
    public Blob Acquire(int size, bool clear)
    {
        byte[] bytes = null;
        lock (free)
        {
            int index = free.FindIndex(b => b.Length >= size);
            if (index >= 0)
            {
                bytes = free[index];
                free.RemoveAt(index);
                freeBytes -= bytes.Length;
            }
        }
        if (bytes == null)
            bytes = new byte[Math.Max(size, 16)];
        else if (clear)
            Array.Clear(bytes, 0, bytes.Length);
        return new Blob(bytes) { Count = size };
    }

    public void Release(Blob blob)
    {
        if (blob == null || blob.Bytes == null)
            return;
        if (clearOnRelease)
            Array.Clear(blob.Bytes, 0, blob.Bytes.Length);
        lock (free)
        {
            if (freeBytes + blob.Bytes.Length <= maxBytes)
            {
                free.Add(blob.Bytes);
                freeBytes += blob.Bytes.Length;
            }
        }
        blob.Bytes = null;
    }
}

/// <summary>
/// How entry lists keep their entries; shared lists keep their capacity across clears.
/// </summary>
public enum hdcax
{
    hdcc = 2,
}

/// <summary>
/// An entry of an hdcbb list: its encoded size and bytes, and how a value becomes an entry.
/// </summary>
public interface IRunEntry<TEntry, TValue>
{
    int ByteSize { get; }
    unsafe void Write(ref byte* target);
    TEntry From(TValue value);
}

/// <summary>
/// List of encoded entries (runs, texts) that writes them one after the other.
/// </summary>
public class hdcbb<TEntry, TValue> where TEntry : struct, IRunEntry<TEntry, TValue>
{
    private readonly List<TEntry> entries = new List<TEntry>();
    private int size;

    private hdcbb()
    {
    }

    public static hdcbb<TEntry, TValue> hdca(hdcax mode)
    {
        return new hdcbb<TEntry, TValue>();
    }

    public void Add(TEntry entry)
    {
        entries.Add(entry);
        size += entry.ByteSize;
    }

    public void Add(TValue value)
    {
        Add(default(TEntry).From(value));
    }

    /// <summary>
    /// Bytes of all entries.
    /// </summary>
    public int hdcg => size;

    /// <summary>
    /// Writes all entries at target and moves it past them; full tells a caller that the list
    /// was written completely.
    /// </summary>
    public unsafe void hdcd(ref byte* target, ref bool full)
    {
        foreach (TEntry entry in entries)
            entry.Write(ref target);
        full = true;
    }

    public void hdcm()
    {
        entries.Clear();
        size = 0;
    }
}

/// <summary>
/// A run of equal digital samples: count byte, value byte.
/// </summary>
public struct hdcbq : IRunEntry<hdcbq, bool>
{
    public const byte hdcd = 255;
    public byte hdcr;
    public bool hdcq;

    public hdcbq(byte count, bool value)
    {
        hdcr = count;
        hdcq = value;
    }

    public int ByteSize => 2;

    public unsafe void Write(ref byte* target)
    {
        *target++ = hdcr;
        *target++ = hdcq ? (byte)1 : (byte)0;
    }

    public hdcbq From(bool value) => new hdcbq(1, value);
}

/// <summary>
/// A run of equal float samples: count byte, float value.
/// </summary>
public struct hdcbk : IRunEntry<hdcbk, float>
{
    public byte hdcr;
    public float hdcq;

    public hdcbk(byte count, float value)
    {
        hdcr = count;
        hdcq = value;
    }

    public int ByteSize => 5;

    public unsafe void Write(ref byte* target)
    {
        *target++ = hdcr;
        *(float*)target = hdcq;
        target += 4;
    }

    public hdcbk From(float value) => new hdcbk(1, value);
}

/// <summary>
/// A text sample: its UTF-8 bytes and a terminating zero.
/// </summary>
public struct hdcbr : IRunEntry<hdcbr, string>
{
    private readonly byte[] bytes;

    public hdcbr(string text)
    {
        bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
    }

    public int ByteSize => bytes.Length + 1;

    public unsafe void Write(ref byte* target)
    {
        foreach (byte b in bytes)
            *target++ = b;
        *target++ = 0;
    }

    public hdcbr From(string value) => new hdcbr(value);
}

/// <summary>
/// Timing of equidistant samples: time of the first sample (0 when the samples continue the
/// previous block of the signal) and the spacing, in ticks.
/// </summary>
public class hdcc
{
    public long hdca;
    public int hdcb;

    public hdcc(long start, int interval)
    {
        hdca = start;
        hdcb = interval;
    }
}

/// <summary>
/// Timing of samples with their own times: the first time and the steps to each next sample, in
/// ticks.
/// </summary>
public class hdcd
{
    public long hdca;
    public readonly TimeSteps hdcb = new TimeSteps();

    public hdcd()
    {
    }

    public hdcd(long start)
    {
        hdca = start;
    }

    /// <summary>
    /// Bytes the steps take.
    /// </summary>
    public int hdcc => hdcb.Count * 8;

    public class TimeSteps : List<long>
    {
        public void hdcc(long step)
        {
            Add(step);
        }
    }
}

/// <summary>
/// Base of the collectors that turn sample blocks into writer data for the server.
/// </summary>
public abstract class hdcec
{
    protected readonly hdcb pool;

    protected hdcec(hdcb pool)
    {
        this.pool = pool;
    }

    /// <summary>
    /// Write version of the writer the data goes to: 2 marks the slices for WriteV2.
    /// </summary>
    public int hdck { get; set; }

    /// <summary>
    /// Bytes collected and not yet taken.
    /// </summary>
    protected int size;

    /// <summary>
    /// Drops the data collected and not taken.
    /// </summary>
    public virtual void hddh()
    {
        size = 0;
    }
}

/// <summary>
/// Collects the sample blocks of a time store's signals into TimeWriterData, one slice per block.
/// A slice's DataX holds the timing: int32 0, int64 first time and int32 spacing for equidistant
/// samples; int32 1, int64 first time, int32 n and n int64 steps for samples with own times
/// (ticks; a first time of 0 continues the signal's previous slice). DataY holds the sample bytes
/// in the slice's data type.
/// </summary>
public class hdced : hdcec
{
    public enum WriteMode
    {
        /// <summary>
        /// Every block becomes a slice of its own, appended in order.
        /// </summary>
        hdch,
    }

    private List<TimeWriterSlice> slices = new List<TimeWriterSlice>();

    public hdced(hdcb pool)
        : base(pool)
    {
    }

    public WriteMode hdca { get; set; }

    private void Append(DataType type, ushort index, byte[] x, ArraySegment<byte> data)
    {
        var y = new byte[data.Count];
        Buffer.BlockCopy(data.Array, data.Offset, y, 0, data.Count);
        var slice = new TimeWriterSlice(type, index, x, y);
        slice.DataFormat = ((hdcec)this).hdck >= 2 ? HdWriterFormat.ProtoBuf : HdWriterFormat.Standard;
        slices.Add(slice);
        size += slice.ByteSize;
    }

    public void hdch(DataType type, ushort index, hdcc timing, ArraySegment<byte> data)
    {
        var x = new MemoryStream(16);
        var w = new BinaryWriter(x);
        w.Write(0);
        w.Write(timing.hdca);
        w.Write(timing.hdcb);
        Append(type, index, x.ToArray(), data);
    }

    public void hdci(DataType type, ushort index, hdcd timing, ArraySegment<byte> data)
    {
        var x = new MemoryStream(16 + timing.hdcc);
        var w = new BinaryWriter(x);
        w.Write(1);
        w.Write(timing.hdca);
        w.Write(timing.hdcb.Count);
        foreach (long step in timing.hdcb)
            w.Write(step);
        Append(type, index, x.ToArray(), data);
    }

    /// <summary>
    /// Bytes collected so far.
    /// </summary>
    public new int hdck()
    {
        return size;
    }

    public bool hdcj()
    {
        return slices.Count > 0;
    }

    /// <summary>
    /// Hands out the collected slices and starts anew; the last data of a file (final) tells the
    /// server to expect a gap after it.
    /// </summary>
    public HdWriterData hdcp(bool final)
    {
        var data = new TimeWriterData(slices, new List<HdWriterBlob>()) { GapExpected = final };
        slices = new List<TimeWriterSlice>();
        size = 0;
        return data;
    }

    /// <summary>
    /// Lets go of data handed out by hdcp once it has been written.
    /// </summary>
    public void hddi(HdWriterData data)
    {
        var time = data as TimeWriterData;
        if (time != null)
        {
            time.Slices.Clear();
            time.Blobs.Clear();
        }
    }

    public override void hddh()
    {
        slices.Clear();
        base.hddh();
    }
}

/// <summary>
/// Collects the sample blocks of a length store's signals.
/// </summary>
public class hdcee : hdcec
{
    public hdcee(hdcb pool)
        : base(pool)
    {
    }
}

/// <summary>
/// Run-length encoder of samples with own times into the Rle3 layout: a head byte 0x80 | n
/// before n single values, a head byte n (1 to 126) before a value repeated n times, or 0x7f, the
/// value and an uint16 count for longer runs.
/// </summary>
public abstract class hdcay
{
    /// <summary>
    /// Bytes of the encoded values.
    /// </summary>
    public abstract int hdcg { get; }

    /// <summary>
    /// Writes the encoded values into target from offset on; full is false when they did not
    /// fit.
    /// </summary>
    public abstract void hdcf(byte[] target, int offset, out bool full, out int written);
}

public abstract class Rle3Encoder<T> : hdcay where T : IEquatable<T>
{
    private readonly List<T> values;
    private readonly int valueSize;
    private byte[] encoded;

    protected Rle3Encoder(int capacity, int valueSize)
    {
        values = new List<T>(capacity);
        this.valueSize = valueSize;
    }

    protected abstract void WriteValue(BinaryWriter writer, T value);

    public void Add(T value)
    {
        values.Add(value);
        encoded = null;
    }

    private byte[] Encode()
    {
        var stream = new MemoryStream(values.Count * (valueSize + 1));
        var writer = new BinaryWriter(stream);
        var singles = new List<T>();
        int i = 0;
        while (i < values.Count)
        {
            int run = 1;
            while (i + run < values.Count && run < ushort.MaxValue && values[i + run].Equals(values[i]))
                run++;
            if (run == 1)
            {
                singles.Add(values[i]);
                if (singles.Count == 127)
                    Flush(writer, singles);
            }
            else
            {
                Flush(writer, singles);
                if (run < 0x7f)
                {
                    writer.Write((byte)run);
                    WriteValue(writer, values[i]);
                }
                else
                {
                    writer.Write((byte)0x7f);
                    WriteValue(writer, values[i]);
                    writer.Write((ushort)run);
                }
            }
            i += run;
        }
        Flush(writer, singles);
        return stream.ToArray();
    }

    private void Flush(BinaryWriter writer, List<T> singles)
    {
        if (singles.Count == 0)
            return;
        writer.Write((byte)(0x80 | singles.Count));
        foreach (T value in singles)
            WriteValue(writer, value);
        singles.Clear();
    }

    public override int hdcg => (encoded ?? (encoded = Encode())).Length;

    public override void hdcf(byte[] target, int offset, out bool full, out int written)
    {
        byte[] bytes = encoded ?? (encoded = Encode());
        written = Math.Min(bytes.Length, target.Length - offset);
        Buffer.BlockCopy(bytes, 0, target, offset, written);
        full = written == bytes.Length;
    }
}

public class hdcr : Rle3Encoder<float>
{
    public hdcr(int capacity) : base(capacity, 4) { }
    protected override void WriteValue(BinaryWriter writer, float value) { writer.Write(value); }
}

public class hdcad : Rle3Encoder<double>
{
    public hdcad(int capacity) : base(capacity, 8) { }
    protected override void WriteValue(BinaryWriter writer, double value) { writer.Write(value); }
}

public class hdcx : Rle3Encoder<short>
{
    public hdcx(int capacity) : base(capacity, 2) { }
    protected override void WriteValue(BinaryWriter writer, short value) { writer.Write(value); }
}

public class hdcu : Rle3Encoder<int>
{
    public hdcu(int capacity) : base(capacity, 4) { }
    protected override void WriteValue(BinaryWriter writer, int value) { writer.Write(value); }
}

public class hdcak : Rle3Encoder<bool>
{
    public hdcak(int capacity) : base(capacity, 1) { }
    protected override void WriteValue(BinaryWriter writer, bool value) { writer.Write(value); }
}
