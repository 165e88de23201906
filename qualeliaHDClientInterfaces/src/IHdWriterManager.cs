/*
 * Writer setup in two groups of calls, each bracketed by a Start and an End method: configuration
 * yields summaries, and CreateWriter builds a writer from one of them.
 */
using System;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdWriterManager : IDisposable
    {
        void StartConfig();

        void ForceReconnect(Guid originId);
        IHdWriterSummary SetConfig(HdWriterConfig config, IHdWriterSummary summary, HdValidatorMulti listener);
        IHdWriterSummary[] EndConfig();

        void StartCreate();
        IHdWriter CreateWriter(IHdWriterSummary summary, bool activate, HdValidatorMulti listener);
        void EndCreate();
    }
}
