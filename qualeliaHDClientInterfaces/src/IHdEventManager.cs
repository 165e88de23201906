/*
 * Event store access: store names and texts, saved queries, subsets, live and query requests sent
 * with a callback, acknowledgements, notes, and blob download into a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdEventManager
    {
        string[] GetStoreNames();
        HdSegmentText GetSignalText(string eventId);

        List<MultiEventQuery> GetQueries();
        int SetQueries(List<MultiEventQuery> oldQueries, List<MultiEventQuery> newQueries, bool force = false);
        List<EventQuery.FieldExpression> GetQueryFields(string eventId);

        void AddSubset(EventStoreSubset subset, Action<string, int> callback);
        void RemoveSubset(int subsetId);

        /// <summary>
        /// Both request builders default to 100 results and return an int id, the same type that
        /// SendRequest and CancelRequest take.
        /// </summary>
        int AddLiveRequest(int subsetId, TimeRangeUtc range, int maxResults = 100);
        int AddQueryRequest(MultiEventQuery query, int maxResults = 100);
        void SendRequest(int requestId, Action<EventResponse> callback);
        void CancelRequest(int requestId);

        bool Acknowledge(EventAckRequest request);
        bool Annotate(EventNoteRequest request);

        // WARNING: THIS FUNCTION COULD BLOCK CALLING THREAD FOR WINDOW OF SIZE 'TIMEOUT'
        bool GetBlob(EventReaderData data, string fieldBlob, string fieldBlobName, Stream writeStream);
    }
}
