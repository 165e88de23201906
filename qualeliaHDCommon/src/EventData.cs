using qualelia.Utilities;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class EventReaderData : IEquatable<EventReaderData>, IComparable<EventReaderData>, ITimePeriodOrEvent
    {
        #region member fields

        [DataMember]
        private string server;
        [DataMember]
        private string store;
        [DataMember]
        private string id;
        [DataMember]
        private DateTime stamp;
        [DataMember]
        private long duration;
        [DataMember]
        private HdSegmentText text;
        [DataMember]
        private int status;
        [DataMember]
        private string priority;
        [DataMember]
        private string rawMessage;
        [DataMember]
        private KeyValuePair<string, string>[] texts;
        [DataMember]
        private KeyValuePair<string, KeyValuePair<float,string>>[] floats;
        [DataMember]
        private KeyValuePair<string, byte[]>[] blobs;
        [DataMember]
        private DateTime ackStamp;
        [DataMember]
        private string ackComment;
        [DataMember(Name = "ackHdUser")]
        private string userHd;
        [DataMember(Name = "ackOsUser")]
        private string userOs;
        [DataMember(Name = "ackClientUser")]
        private string userClient;
        string message;
        IEventReaderSignal signal;

        #endregion
        #region constructors
        public EventReaderData(string server, string store, string id, long stamp, long duration, HdSegmentText text, int status, string priority, string rawMessage, long ackStamp, string ackComment, string userHd, string userOs, string userClient, KeyValuePair<string, string>[] texts, KeyValuePair<string, KeyValuePair<float, string>>[] floats, KeyValuePair<string, byte[]>[] blobs)
        {
            this.signal = null;
            this.message = null;
            this.server = server;
            this.store = store;
            this.id = id;
            this.stamp = new DateTime(stamp, DateTimeKind.Utc);
            this.duration = duration;
            this.text = text;
            this.status = status;
            this.priority = priority;
            this.rawMessage = rawMessage;
            this.ackStamp = new DateTime(ackStamp, DateTimeKind.Utc);
            this.ackComment = ackComment;
            this.userHd = userHd;
            this.userOs = userOs;
            this.userClient = userClient;
            this.texts = texts;
            this.floats = floats;
            this.blobs = blobs;
        }
        #endregion

        #region IEquatable<EventReaderData> Members
        /// <summary>
        /// sorts events for time, priority, ...
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(EventReaderData other)
        {
            // A null other sorts before this instance, which also makes Equals(null) return false.
            if (other == null)
                return 1;
            // Sort order is UTC time stamp, duration, store, id (compared as strings with numeric
            // parts by number), segment text, priority and finally the fully substituted message.
            // Store, text, priority and the message must be non-null on this instance or the
            // comparison throws once earlier keys tie.
            int res = stamp.CompareTo(other.stamp);
            if (res != 0)
                return res;
            res = duration.CompareTo(other.duration);
            if (res != 0)
                return res;
            res = store.CompareTo(other.store);
            if (res != 0)
                return res;

            res = StringNumericComparer.Compare(id, other.id);
            if (res != 0)
                return res;

            res = text.CompareTo(other.text);
            if (res != 0)
                return res;

            // this one probably does not change the result, but a guaranteed result is nice
            res = priority.CompareTo(other.priority);
            if (res != 0)
                return res;

            // Comparing messages builds and caches the substituted message on both instances.
            return Message.CompareTo(other.Message);
        }

        /// <summary>
        /// returns true if events are really same 
        /// </summary>
        public bool Equals(EventReaderData other)
        {
            // Equality means a full sort-order tie, so two events are equal only if every compared
            // key matches, including the substituted message.
            return (this.CompareTo(other) == 0);
        }
        #endregion

        public override bool Equals(object? other)
        {
            return (this.CompareTo(other as EventReaderData) == 0);
        }

        public override int GetHashCode()
        {
            // Hashes only the time stamp and id, both of which are part of the comparison, so
            // equal events always share a hash code; changing UtcTicks on an instance held in a
            // hash set breaks lookup.
            return HashCode.Combine<DateTime, string>(this.stamp, this.id);
        }

        #region public properties

        string ITimePeriodOrEvent.Id
        {
            get
            {
                return this.Id;
            }
        }

        /// <summary>
        /// the server name (ip address or DNS name)
        /// </summary>
        public string Server
        {
            get
            {
                return server;
            }
        }
        /// <summary>
        /// name of the store
        /// </summary>
        public string Store
        {
            get
            {
                return store;
            }
        }
        /// <summary>
        /// event id, used as identifier, e.g. in Alarm Analysis
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
        }
        /// <summary>
        /// Text, consisting of event name, comment 1 and comment 2
        /// </summary>
        public HdSegmentText Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// name of the event
        /// </summary>
        public string Name
        {
            get
            {
                return text.Name;
            }
        }
        /// <summary>
        /// first comment of the event
        /// </summary>
        public string Comment1
        {
            get
            {
                return text.Comment1;
            }
        }
        /// <summary>
        /// second comment of the event
        /// </summary>
        public string Comment2
        {
            get
            {
                return text.Comment2;
            }
        }
        /// <summary>
        /// the time stamp of the event in UTC ticks
        /// </summary>
        public long UtcTicks
        {
            get
            {
                return stamp.Ticks;
            }
            set
            {
                stamp = new DateTime(value, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// The timestamp type is ignored; every type yields the event time stamp.
        /// </summary>
        public long GetUTCTicks(TimestampType type)
        {
            return UtcTicks;
        }

        /// <summary>
        /// the time stamp of the event in local time
        /// </summary>
        public DateTime Stamp
        {
            get
            {
                return stamp.ToLocalTime();
            }
        }
        /// <summary>
        /// the duration of the event in ms
        /// </summary>
        public long Duration
        {
            get
            {
                return duration;
            }
        }
        /// <summary>
        /// name of the priority associated with this event
        /// </summary>
        public string Priority
        {
            get
            {
                return priority;
            }
        }
        /// <summary>
        /// true if this event describes a trigger in event
        /// </summary>
        public bool TriggerIn
        {
            get
            {
                // Status bits: 1 = trigger in, 2 = trigger out, 4 = acknowledged.
                return ((status & 1) != 0);
            }
        }
        /// <summary>
        /// true if this event describes a trigger out event
        /// </summary>
        public bool TriggerOut
        {
            get
            {
                return ((status & 2) != 0);
            }
        }
        public int Trigger
        {
            get
            {
                // Both trigger bits together, 0 to 3.
                return (status & 3);
            }
        }
        /// <summary>
        /// true if this event is acknoledged (setter can only set it, never clear)
        /// </summary>
        public bool Ack
        {
            get
            {
                // Acknowledged when the acknowledgement stamp is set to any positive tick value or
                // status bit 4 is set. Setting false has no effect, so acknowledgement can never
                // be cleared through this property.
                return ackStamp.Ticks > 0 || ((status & 4) != 0);
            }
            set
            {
                if (value)
                {
                    status |= 4;
                }
            }
        }
        public int AckState
        {
            get
            {
                // Three states: 2 = acknowledged (a real stamp above one tick, or status bit 4), 1
                // = the one-tick stamp used as a marker, 0 = not acknowledged. The one-tick marker
                // counts as acknowledged for Ack but as state 1 here.
                if (ackStamp.Ticks > 1 || (status & 4) != 0)
                    return 2;
                if (ackStamp.Ticks == 1)
                    return 1;
                return 0;
            }
            set
            {
                // Only states 0 and 1 can be written; 0 clears the stamp, 1 sets the marker tick.
                // Any other value, including 2, is ignored, and status bit 4 is never cleared, so
                // a state of 2 from that bit survives a write of 0.
                if (value == 0)
                {
                    ackStamp = new DateTime(0, DateTimeKind.Utc);
                }
                else if (value == 1)
                {
                    ackStamp = new DateTime(1, DateTimeKind.Utc);
                }
            }
        }
        /// <summary>
        /// ACK time stamp in UTC ticks
        /// </summary>
        public long AckUtcTicks
        {
            get
            {
                return ackStamp.Ticks;
            }
            set
            {
                ackStamp = new DateTime(value, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// ACK time stamp in local time
        /// </summary>
        public DateTime AckStamp
        {
            get
            {
                return ackStamp.ToLocalTime();
            }
        }
        /// <summary>
        /// ACK comment text
        /// </summary>
        public string AckComment
        {
            get
            {
                return ackComment;
            }
            set
            {
                ackComment = value;
            }
        }
        /// <summary>
        /// qualelia HD user name
        /// </summary>
        public string UserHd
        {
            get
            {
                return userHd;
            }
            set
            {
                userHd = value;
            }
        }
        /// <summary>
        /// Windows user name
        /// </summary>
        public string UserOs
        {
            get
            {
                return userOs;
            }
            set
            {
                userOs = value;
            }
        }
        /// <summary>
        /// client user name
        /// </summary>
        public string UserClient
        {
            get
            {
                return userClient;
            }
            set
            {
                userClient = value;
            }
        }


        /// <summary>
        /// underlying signal info
        /// </summary>
        public IEventReaderSignal Signal
        {
            get
            {
                return signal;
            }
            set
            {
                signal = value;
            }
        }

        /// <summary>
        /// the folder or signal path in the recorder
        /// </summary>
        public string Folder
        {
            get
            {
                if (signal != null)
                    return signal.Folder;
                return "";
            }
        }

        /// <summary>
        /// the file path (including the folder) of the recorded data in the recorder file system
        /// </summary>
        public string Path
        {
            get
            {
                if (signal != null)
                    return signal.Path;
                return "";
            }
        }

        /// <summary>
        /// the URI (with optional arguments) of the link to the recorded data
        /// </summary>
        public string Uri
        {
            get
            {
                string uri = "";
                // Only HdReaderSignal carries info strings; other signal types and a missing
                // signal give an empty string.
                if (signal is HdReaderSignal hds)
                {
                    var list = hds.GetInfoStrings("URI");
                    if (list != null && list.Count > 0)
                    {
                        uri = list[0];
                    }

                    var argsList = hds.GetInfoStrings("uArg");
                    // Arguments are appended even when no URI was found, giving a result that
                    // starts with "?".
                    if (argsList?.Count > 0 && !string.IsNullOrEmpty(argsList[0]))
                    {
                        uri += "?" + argsList[0];
                    }
                }

                return uri;
            }
        }

        /// <summary>
        /// returns true if this is not a normal event but a note
        /// </summary>
        /// <returns></returns>
        public bool IsNote()
        {
            // Notes are recognized by an id starting with "[0:"; a null id throws here.
            return id.StartsWith("[0:");
        }

        #endregion

        #region Message formatting
        static readonly NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;


        /// <summary>
        /// Formats a recorded float with its per-field format string. A leading ' ' or '+' in the
        /// format is emitted as a literal sign only for positive values; for zero or negative
        /// values it stays in the format string. Digits '1' are treated like '0' placeholders. Any
        /// formatting failure, including an empty or null format, falls back to the general "G"
        /// format in the invariant culture.
        /// </summary>
        static string FormatFloat(KeyValuePair<float, string> kvp)
        {
            string sign = "";
            try
            {
                string format = kvp.Value;
                // An empty format string throws here on format[0] for positive values and is
                // caught below, giving the "G" fallback.
                if (kvp.Key > 0)
                {
                    if (format[0] == ' ')
                    {
                        sign = " ";
                        format = format.Substring(1, format.Length - 1);
                    }
                    else if (format[0] == '+')
                    {
                        sign = "+";
                        format = format.Substring(1, format.Length - 1);
                    }
                }
                // Digits '1' in the format are turned into '0' so either digit acts as a mandatory
                // digit placeholder.
                format = format.Replace('1', '0'); // any numbers treat equal
                return sign + kvp.Key.ToString(format, NFI);
            }
            catch
            {
                return kvp.Key.ToString("G", NFI);
            }
        }

        // this is faster than ignorcase replace of strings
        static string ReplaceCaseInsensitive(string text, string pattern, string replacement)
        {
            int resultLenght = 0;
            int lastMatch = 0;

            // find the number of characters in the result
            int currentMatch = 0;

            // Matching runs on upper-cased copies while characters are copied from the original,
            // so this assumes ToUpper keeps the length and index positions of the text; the result
            // keeps the original case outside replaced spans.
            string textUpper = text.ToUpper();
            string patternUpper = pattern.ToUpper();

            // Upper bound on how many times the pattern can occur, used to size the buffer for the
            // worst case where every occurrence is replaced by a longer string. Example: text of
            // 10 chars, pattern "[a]" (3), replacement of 5 chars gives 3 matches at most, 2 extra
            // chars each, so a buffer of 16.
            int numReplacements = text.Length / pattern.Length;
            // Only growth is reserved; a shorter replacement never needs more room than the text
            // itself. An empty pattern would divide by zero here, so callers must pass a non-empty
            // pattern, which the bracketed keys always are.
            int diff = Math.Max(0, replacement.Length - pattern.Length);
            
            var arr = new char[text.Length + numReplacements * diff];

            // Matches do not overlap: the search resumes after the end of each matched pattern,
            // and replacement text is never searched again.
            while ((currentMatch = textUpper.IndexOf(patternUpper, lastMatch)) != -1)
            {
                // copy non-matching part of the string
                for (int i = lastMatch; i < currentMatch; i++)
                {
                    arr[resultLenght++] = text[i];
                }

                // copy replacement
                for (int i = 0; i < replacement.Length; i++)
                {
                    arr[resultLenght++] = replacement[i];
                }


                //skip to next matching part
                lastMatch = currentMatch + pattern.Length;
            }

            // No match at all returns the same string instance without allocating a new one.
            if (lastMatch == 0)
                return text;

            // copy over the remainder
            for (int i = lastMatch; i < text.Length; i++)
            {
                arr[resultLenght++] = text[i];
            }

            //make the string
            return new string(arr, 0, resultLenght);
        }


        /// <summary>
        /// the resulting message consisting of the message template
        /// and the recorded values substituted for the placeholders
        /// </summary>
        public string Message
        {
            get
            {
                // The message is built once and cached; later changes to the recorded fields are
                // not reflected. The cache is not serialized, so a deserialized instance rebuilds
                // it on first use.
                if (message == null)
                {
                    // A null raw message with any non-empty text or float field would throw inside
                    // ReplaceCaseInsensitive.
                    message = rawMessage;
                    // replace strings
                    if (texts != null)
                    {
                        foreach (var kvp in texts)
                        {
                            if (string.IsNullOrEmpty(kvp.Key) || kvp.Value == null)
                                continue;

                            message = ReplaceCaseInsensitive(message, "[" + kvp.Key + "]", kvp.Value);
                        }
                    }

                    // replace floats
                    if (floats != null)
                    {
                        foreach (var kvp in floats)
                        {
                            if (string.IsNullOrEmpty(kvp.Key))
                                continue;

                            message = ReplaceCaseInsensitive(message, "[" + kvp.Key + "]", FormatFloat(kvp.Value));
                        }
                    }
                }
                return message;
            }
        }
        #endregion

        #region data extraction
        /// <summary>
        /// the text of all recorded texts
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetTexts()
        {
            List<KeyValuePair<string, string>> ret = new List<KeyValuePair<string, string>>();
            if (texts != null)
            {
                foreach (var kvp in texts)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;

                    ret.Add(kvp);
                }
            }
            return ret;
        }

        /// <summary>
        /// the value of all recorded floats
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, float>> GetFloats()
        {
            List<KeyValuePair<string, float>> ret = new List<KeyValuePair<string, float>>();
            if (floats != null)
            {
                foreach (var kvp in floats)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;

                    ret.Add(new KeyValuePair<string, float>(kvp.Key, kvp.Value.Key));
                }
            }
            return ret;
        }

        /// <summary>
        /// the data of all recorded blobs
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, byte[]>> GetBlobs()
        {
            List<KeyValuePair<string, byte[]>> ret = new List<KeyValuePair<string, byte[]>>();
            if (blobs != null)
            {
                foreach (var kvp in blobs)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;
                    ret.Add(kvp);
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds Names of all recorded fields to a list
        /// </summary>
        public void AddFieldNames(IList<string> fieldNames, bool floatNames = true, bool textNames = true, bool blobNames = false)
        {
            // Entries with an empty key are skipped. Names are appended without checking for
            // duplicates, so a name present in both texts and floats is added twice.
            if (textNames && texts != null)
            {
                foreach (var kvp in texts)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;

                    fieldNames.Add(kvp.Key);
                }
            }

            if (floatNames && floats != null)
            {
                foreach (var kvp in floats)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;

                    fieldNames.Add(kvp.Key);
                }
            }

            if (blobNames && blobs != null)
            {
                foreach (var kvp in blobs)
                {
                    if (string.IsNullOrEmpty(kvp.Key))
                        continue;

                    fieldNames.Add(kvp.Key);
                }
            }
        }

        /// <summary>
        /// Returns the value of the field with name <paramref name="fieldName"/>
        /// </summary>
        /// <param name="fieldName">name of the field</param>
        /// <returns>value of the field</returns>
        public string GetTextValue(string fieldName)
        {
            // Returns the first text with an exactly matching, case-sensitive name, or null if
            // none matches; a matching field can also hold null.
            if (texts != null)
            {
                foreach (var kvp in texts)
                {
                    if (kvp.Key == fieldName)
                    {
                        return kvp.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the value of the field with name <paramref name="fieldName"/>
        /// </summary>
        /// <param name="fieldName">name of the field</param>
        /// <returns>value of the field</returns>
        public float GetFloatValue(string fieldName)
        {
            if (floats != null)
            {
                foreach (var kvp in floats)
                {
                    if (kvp.Key == fieldName)
                    {
                        return kvp.Value.Key;
                    }
                }
            }

            // NaN marks a missing field, and it cannot be told apart from a recorded NaN value.
            return float.NaN;
        }

        /// <summary>
        /// Returns the value of the field with name <paramref name="fieldName"/>
        /// </summary>
        /// <param name="fieldName">name of the field</param>
        /// <returns>value of the field</returns>
        public byte[] GetBlobValue(string fieldName)
        {
            if (blobs != null)
            {
                foreach (var kvp in blobs)
                {
                    if (kvp.Key == fieldName)
                    {
                        return kvp.Value;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Returns all values of a field with the name <paramref name="fieldName"/>
        /// Only one value can be not null, the other is null.
        /// If no values exist returns all nulls.
        /// Values can be empty (string.emptry and NaN)
        /// </summary>
        /// <param name="fieldName">name of the field</param>
        /// <param name="textValue">value of the text or null</param>
        /// <param name="floatValue">value of the float or NaN</param>
        /// <param name="blobValue">value of the blob or null</param>
        public void GetFieldValue(string fieldName, out string textValue, out float floatValue, out byte[] blobValue)
        {
            textValue = null;
            blobValue = null;
            floatValue = float.NaN;


            //check texts
            if (texts != null)
            {
                // First match wins in the order texts, floats, blobs. When nothing matches, all
                // three outputs stay at null, NaN and null.
                foreach (var kvp in texts)
                {
                    if (kvp.Key == fieldName)
                    {
                        textValue = kvp.Value;
                        return;
                    }
                }
            }

            // check floats
            if (floats != null)
            {
                foreach (var kvp in floats)
                {
                    if (kvp.Key == fieldName)
                    {
                        floatValue = kvp.Value.Key;
                        return;
                    }
                }
            }

            // check blobs
            if (blobs != null)
            {
                foreach (var kvp in blobs)
                {
                    if (kvp.Key == fieldName)
                    {
                        blobValue = kvp.Value;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns all values of a field with the name <paramref name="fieldName"/>
        /// Only one value can be not null, the other is null.
        /// If no values exist returns all nulls.
        /// Values can be empty (string.emptry and NaN)
        /// </summary>
        /// <param name="fieldIndex">index of the field</param>
        /// <param name="fieldName">name of the field</param>
        /// <param name="textValue">value of the text or null</param>
        /// <param name="floatValue">value of the float or NaN</param>
        /// <param name="blobValue">value of the blob or null</param>
        public void GetFieldValue(int fieldIndex, string fieldName, out string textValue, out float floatValue, out byte[] blobValue)
        {
            textValue = null;
            blobValue = null;
            floatValue = float.NaN;

            //check texts
            if (texts != null)
            {
                // The index is tried first as a fast path and only counts if the key at that
                // position matches; otherwise every entry is searched by name. Texts are searched
                // before floats and floats before blobs, so a name used in more than one list
                // returns only the text value.
                if ((fieldIndex >= 0) && (fieldIndex < texts.Length))
                    if (texts[fieldIndex].Key == fieldName)
                    {
                        textValue = texts[fieldIndex].Value;
                        return;
                    }

                foreach (var kvp in texts)
                {
                    if (kvp.Key == fieldName)
                    {
                        textValue = kvp.Value;
                        return;
                    }
                }
            }

            // check floats
            if (floats != null)
            {
                if ((fieldIndex >= 0) && (fieldIndex < floats.Length))
                    if (floats[fieldIndex].Key == fieldName)
                    {
                        floatValue = floats[fieldIndex].Value.Key;
                        return;
                    }

                foreach (var kvp in floats)
                {
                    if (kvp.Key == fieldName)
                    {
                        floatValue = kvp.Value.Key;
                        return;
                    }
                }
            }

            // check blobs
            if (blobs != null)
            {
                if ((fieldIndex >= 0) && (fieldIndex < blobs.Length))
                    if (blobs[fieldIndex].Key == fieldName)
                    {
                        blobValue = blobs[fieldIndex].Value;
                        return;
                    }

                foreach (var kvp in blobs)
                {
                    if (kvp.Key == fieldName)
                    {
                        blobValue = kvp.Value;
                        return;
                    }
                }
            }
        }
        #endregion

        public int ByteSize
        {
            get
            {
                // Estimated payload size: a fixed 12 bytes for the time stamp and numeric fields
                // plus the string sizes. Each float adds 4 bytes for its value plus the name and
                // format. Each blob adds its name and raw length; for a null blob the whole term
                // falls back to 0, dropping its name size too.
                int res = 12; //overhead
                res += ByteSizeCalulator.Calculate(server);
                res += ByteSizeCalulator.Calculate(store);
                res += ByteSizeCalulator.Calculate(id);
                res += ByteSizeCalulator.Calculate(text);
                res += ByteSizeCalulator.Calculate(priority);

                if (texts != null)
                {
                    foreach (var kvp in texts)
                    {
                        res += ByteSizeCalulator.Calculate(kvp.Key) + ByteSizeCalulator.Calculate(kvp.Value);
                    }
                }

                if (floats != null)
                {
                    foreach (var kvp in floats)
                    {
                        res += 4 + ByteSizeCalulator.Calculate(kvp.Key) + ByteSizeCalulator.Calculate(kvp.Value.Value);
                    }
                }

                if (blobs != null)
                {
                    foreach (var kvp in blobs)
                    {
                        res += (ByteSizeCalulator.Calculate(kvp.Key) + kvp.Value?.Length) ?? 0;
                    }
                }

                return res;
            }
        }
    }

    [DataContract]
    public class ParetoReaderData : IEquatable<ParetoReaderData>, IComparable<ParetoReaderData>
    {

        #region member fields
        [DataMember]
        private string server;
        [DataMember]
        private string store;
        [DataMember]
        private string id;
        [DataMember]
        private long count;
        [DataMember]
        private HdSegmentText text;
        [DataMember]
        private string priority;
        [DataMember]
        private string rawMessage;
        #endregion

        IEventReaderSignal signal;

        #region constructors
        public ParetoReaderData(string server, string store, string id, long count, HdSegmentText text, string priority, string rawMessage)
        {
            this.signal = null;
            this.server = server;
            this.store = store;
            this.id = id;
            this.count = count;
            this.text = text;
            this.priority = priority;
            this.rawMessage = rawMessage;
        }
        #endregion

        #region IEquatable<ParetoReaderData> Members
        /// <summary>
        /// sorts events for count, priority, ...
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ParetoReaderData? other)
        {
            if (other == null)
                return 1;
            // Sorts by count, then store, id (plain string order), text, priority and raw message.
            // All of these strings must be non-null on this instance once earlier keys tie.
            int res = count.CompareTo(other.Count);
            if (res != 0)
                return res;
            res = store.CompareTo(other.Store);
            if (res != 0)
                return res;
            res = id.CompareTo(other.Id);
            if (res != 0)
                return res;
            res = text.CompareTo(other.Text);
            if (res != 0)
                return res;
            // this one probably does not change the result, but a guaranteed result is nice
            res = priority.CompareTo(other.Priority);
            if (res != 0)
                return res;
            return rawMessage.CompareTo(other.rawMessage);
        }

        /// <summary>
        /// returns true if events are really same 
        /// </summary>

        public bool Equals(ParetoReaderData other)
        {
            return (this.CompareTo(other) == 0);
        }
        #endregion

        public override bool Equals(object? other)
        {
            return (this.CompareTo(other as ParetoReaderData) == 0);
        }

        public override int GetHashCode()
        {
            // Hashes count and id, both compared keys, so equal entries share a hash code.
            // Changing Count on an instance held in a hash set breaks lookup.
            return HashCode.Combine<long, string>(this.count, this.id);
        }

        #region public properties

        public string Server
        {
            get
            {
                return server;
            }
        }
        public string Store
        {
            get
            {
                return store;
            }
        }
        public string Id
        {
            get
            {
                return id;
            }
        }
        public HdSegmentText Text
        {
            get
            {
                return text;
            }
        }
        /// <summary>
        /// name of the event
        /// </summary>
        public string Name
        {
            get
            {
                return text.Name;
            }
        }
        /// <summary>
        /// the number of ocurrences within the given analysis interval for the same event
        /// </summary>
        public long Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        /// <summary>
        /// first comment of the event
        /// </summary>
        public string Comment1
        {
            get
            {
                return text.Comment1;
            }
        }
        /// <summary>
        /// second comment of the event
        /// </summary>
        public string Comment2
        {
            get
            {
                return text.Comment2;
            }
        }
        /// <summary>
        /// name of the priority associated with this event
        /// </summary>
        public string Priority
        {
            get
            {
                return priority;
            }
        }
        /// <summary>
        /// the message connected to this event
        /// </summary>
        public string Message
        {
            // The raw template, without any placeholder substitution.
            get
            {
                return rawMessage;
            }
        }
        
        /// <summary>
        /// underlying signal info
        /// </summary>
        public IEventReaderSignal Signal
        {
            get
            {
                return signal;
            }
            set
            {
                signal = value;
            }
        }

        /// <summary>
        /// the folder or signal path in the recorder
        /// </summary>
        public string Folder
        {
            get
            {
                if (signal != null)
                    return signal.Folder;
                return "";
            }
        }

        #endregion

        public int ByteSize
        {
            get
            {
                // Fixed 12 bytes plus the string sizes; the raw message is not counted.
                int res = 12 + ByteSizeCalulator.Calculate(server) + ByteSizeCalulator.Calculate(store) + ByteSizeCalulator.Calculate(id) + ByteSizeCalulator.Calculate(text) + ByteSizeCalulator.Calculate(priority);
                return res;
            }
        }
    }

    [DataContract]
    public class ParetoResponse : HdReaderResponse
    {
        [DataMember]
        private int subsetId;
        [DataMember]
        private bool final;
        [DataMember]
        private int progress;
        [DataMember]
        private string error;
        [DataMember]
        private int errorCode;
        [DataMember]
        private ICollection<ParetoReaderData> events;

        public ParetoResponse(int requestId, int subsetId)
            : base(requestId)
        {
            this.error = null;
            this.errorCode = 0;

            this.events = null;
            this.final = false;

            this.subsetId = subsetId;
        }
        public ParetoResponse(int requestId, int subsetId, ICollection<ParetoReaderData> events)
            : base(requestId)
        {
            this.error = null;
            this.errorCode = 0;

            this.final = false;

            this.subsetId = subsetId;
            this.events = events;
        }
        /// <summary>
        /// id of the subset object
        /// </summary>
        public int SubsetId
        {
            get
            {
                return subsetId;
            }
        }
        /// <summary>
        /// the requested events in this part of the response
        /// </summary>
        public ICollection<ParetoReaderData> Events
        {
            get
            {
                return events;
            }
        }
        /// <summary>
        /// gives the progress of the => overall search operation not delivery of results
        /// </summary>
        public int Progress
        {
            get
            {
                return progress;
            }
            set
            {
                progress = value;
            }
        }
        /// <summary>
        /// signals if this response is part of a closing package for the associated event request 
        /// </summary>
        public bool Final
        {
            get
            {
                // An error message always ends the response sequence, even when final was not set.
                return final || !string.IsNullOrEmpty(error);
            }
            set
            {
                final = value;
            }
        }
        /// <summary>
        /// the errormessage string if the server signalled an error
        /// </summary>
        public string Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }
        /// <summary>
        /// the errorcode if the server signalled an error
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
            }
        }

        public override int ByteSize
        {
            get
            {
                // 13 bytes for subset id, final flag, progress and error code, plus the error text
                // and each non-null entry.
                int res = 13 + ByteSizeCalulator.Calculate(error);
                if (events != null)
                {
                    foreach (var v in events)
                    {
                        if (v != null)
                            res += v.ByteSize;
                    }
                }
                return res;
            }
        }
    }
}
