/*
 * Disposable writer: Write takes data and returns an int, status changes raise StatusChanged, and
 * BufferPct and Throughput report load.
 */
using System;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdWriter : IDisposable
    {
        event EventHandler StatusChanged;
        HdWriterStatus Status { get; }
        string ErrorStatusMessage { get; }
        int WriteVersion { get; }
        int BufferPct { get; }

        int Write(HdWriterData data);
        void Reconnect();

        Bitrate Throughput { get; }
    }
}
