/*
 * Reads one channel of an HD store and exposes it through the QualeliaChannelReader surface. It
 * offers whole-channel queries, incremental reads and text queries. Numeric queries check the
 * connection, the x-base type and that the channel is equidistant. They then build a
 * QualeliaHDNumericQuerier over this reader and cast its untyped data to the requested array type.
 * Incremental reads need the order InitIncrementalRead, then any number of IncrementalRead or
 * SkipIncrementalRead calls, then StopIncrementalRead. Both the whole-channel and incremental
 * paths read and write the shared expectedType field, so a typed query changes what a later
 * incremental read accepts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

using qualelia.HD.Common;

namespace qualelia.nordaVo
{
    public class QualeliaHDChannelReader : QualeliaChannelReader
    {
        /// <summary>
        /// Element type the typed paths compare against when a cast fails; the constructor sets it
        /// to Text for text channels and Unknown otherwise, and ChannelType falls back to it for
        /// non-text, non-digital channels.
        /// </summary>
        internal ChannelTypeEnum cachedOrigType;
        /// <summary>
        /// Element type of the current request: each typed QueryTypedData sets it before querying,
        /// QueryData(object) and InitIncrementalRead reset it to Unknown, and every incremental
        /// read dispatches or validates on it.
        /// </summary>
        internal ChannelTypeEnum expectedType;
        internal QualeliaHDReader m_qualeliaHDReader;
        internal HdReaderSignal m_signal;
        internal ChannelID m_id;
        internal Dictionary<string, string> m_infoFields;

        /// <summary>
        /// Runs one full query and converts the querier's xBase and xOffset by dividing by
        /// 10,000,000, e.g. 250000 becomes 0.025; all three outputs are read inside the using
        /// block, before the querier is disposed.
        /// </summary>
        void QueryDataBaseImpl(out float xBase, out float xOffset, out object data)
        {
            using (QualeliaHDNumericQuerier qrier = new QualeliaHDNumericQuerier(this, false))
            {
                xBase = (float)(qrier.xBase / 10000000.0);
                data = qrier.data;
                xOffset = (float)(qrier.xOffset / 10000000.0);
            }
        }

        /// <summary>
        /// Float query: the checks run in a fixed order (connection, x-base, text, equidistance),
        /// so a text channel queried with an unsupported x-base reports the x-base error first.
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out float[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            // Set before the querier is built from this reader, so the requested type is already
            // in place while the query runs.
            expectedType = ChannelTypeEnum.Real;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as float[];
            data = hackyArr;
            // The cast yields null when the querier returned nothing or another element type; e.g.
            // with cachedOrigType Int32 this throws, while with cachedOrigType Unknown the caller
            // gets an empty float array instead.
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type float in channel");
                else
                    data = new float[0];
            }
        }

        /// <summary>
        /// Same steps as the float query, with Double as the expected type and double[] as the cast
        /// target.
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out double[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            expectedType = ChannelTypeEnum.Double;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as double[];
            data = hackyArr;
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type double in channel");
                else
                    data = new double[0];
            }
        }

        /// <summary>
        /// Same steps as the float query, for digital channels, whose samples arrive as bool[].
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out bool[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            expectedType = ChannelTypeEnum.Digital;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as bool[];
            data = hackyArr;
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type bool in channel");
                else
                    data = new bool[0];
            }
        }

        /// <summary>
        /// Same steps as the float query, with Int16 as the expected type.
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out Int16[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            expectedType = ChannelTypeEnum.Int16;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as Int16[];
            data = hackyArr;
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type int16 in channel");
                else
                    data = new Int16[0];
            }
        }

        /// <summary>
        /// Same steps as the float query, with Int32 as the expected type.
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out Int32[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            expectedType = ChannelTypeEnum.Int32;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as Int32[];
            data = hackyArr;
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type int32 in channel");
                else
                    data = new Int32[0];
            }
        }

        /// <summary>
        /// Same steps as the float query, with Int64 as the expected type.
        /// </summary>
        void QueryTypedData(XBaseType baseType, out float xBase, out float xOffset, out Int64[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");

            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");

            expectedType = ChannelTypeEnum.Int64;
            object hackyObj = null;
            QueryDataBaseImpl(out xBase, out xOffset, out hackyObj);
            var hackyArr = hackyObj as Int64[];
            data = hackyArr;
            if (hackyArr == null)
            {
                ChannelTypeEnum origType = cachedOrigType;
                if (origType != expectedType && origType != ChannelTypeEnum.Unknown)
                    throw new NotSupportedException("No data of type int64 in channel");
                else
                    data = new Int64[0];
            }
        }

        /// <summary>
        /// Querier that holds incremental-read state; created by InitIncrementalRead and disposed
        /// and cleared by StopIncrementalRead, null outside that window.
        /// </summary>
        QualeliaHDNumericQuerier m_incQuerier;

        /// <summary>
        /// Reads the next block as float: null querier throws, an Unknown expectedType yields an
        /// empty array and 0 without touching the querier, any other non-Real type throws.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out float[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new float[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Real)
                throw new NotSupportedException("No data of type float in channel");
            // The count is passed by ref, so the returned value is what the querier reports it
            // actually read, which can differ from the number requested.
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as float[];
            return numberOfSamples;
        }

        /// <summary>
        /// Same pattern as the float incremental read, accepting only Double.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out double[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new double[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Double)
                throw new NotSupportedException("No data of type double in channel");
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as double[];
            return numberOfSamples;
        }

        /// <summary>
        /// Same pattern as the float incremental read, accepting only Int16.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out Int16[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new Int16[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Int16)
                throw new NotSupportedException("No data of type int16 in channel");
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as Int16[];
            return numberOfSamples;
        }

        /// <summary>
        /// Same pattern as the float incremental read, accepting only Int32.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out Int32[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new Int32[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Int32)
                throw new NotSupportedException("No data of type int32 in channel");
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as Int32[];
            return numberOfSamples;
        }

        /// <summary>
        /// Same pattern as the float incremental read, accepting only Int64.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out Int64[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new Int64[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Int64)
                throw new NotSupportedException("No data of type int64 in channel");
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as Int64[];
            return numberOfSamples;
        }

        /// <summary>
        /// Same pattern as the float incremental read, accepting only Digital.
        /// </summary>
        int IncrementalReadTyped(int numberOfSamples, out bool[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            ChannelTypeEnum origType = expectedType;
            if (origType == ChannelTypeEnum.Unknown)
            {
                data = new bool[0];
                return 0;
            }
            if (origType != ChannelTypeEnum.Digital)
                throw new NotSupportedException("No data of type bool in channel");
            qr.IncrementalRead(ref numberOfSamples);
            data = m_incQuerier.data as bool[];
            return numberOfSamples;
        }


        //========================== PUBLIC ONES ===================================





        internal QualeliaHDChannelReader(ChannelID id)
        {
            // Only the id is set here; the reader, signal and info fields stay null, so members
            // that use them need an instance built by the other constructor.
            m_id = id;
        }

        internal QualeliaHDChannelReader(QualeliaHDReader qualeliaHDReader, HdReaderSignal signal)
        {
            // The signal must be assigned before the Text check below, because Text reads
            // m_signal.Type.
            m_qualeliaHDReader = qualeliaHDReader;
            m_signal = signal;
            if (Text)
            {
                cachedOrigType = ChannelTypeEnum.Text;
                expectedType = ChannelTypeEnum.Text;
            }
            else
            {
                cachedOrigType = ChannelTypeEnum.Unknown;
                expectedType = ChannelTypeEnum.Unknown;
            }
            // Parses the signal id into two integers: e.g. "[3:7]" splits into "[3" and "7]",
            // trims to "3" and "7", giving index1 3 and index2 7; an id with one part or
            // non-numeric parts throws here.
            var splitted = signal.Id.Split(':', '.');
            splitted[0] = splitted[0].TrimStart('[');
            splitted[1] = splitted[1].TrimEnd(']');
            // The ChannelID flag is true only for TimeDigital signals; LengthDigital signals get
            // false.
            bool type = (Enumeration)signal.Type == (Enumeration)LogicalType.TimeDigital;
            int index2 = int.Parse(splitted[1]);
            int index1 = int.Parse(splitted[0]);
            m_id = new ChannelID(index1, index2, type);
            m_infoFields = new Dictionary<string, string>();
        }

        /// <summary>
        /// Builds a fresh reader over the same store and signal, so the clone gets its own id, and
        /// tags it "max", which Name then appends as ".max".
        /// </summary>
        internal QualeliaHDChannelReader CloneMax()
        {
            var clone = new QualeliaHDChannelReader(m_qualeliaHDReader, m_signal);
            // The clone holds the same dictionary instance, so any later change to the info fields
            // shows in both readers.
            clone.m_infoFields = m_infoFields; //do NOT duplicate! it's very expensive, and also totally unnmecessary
            clone.m_id.Tag = "max";
            return clone;
        }

        /// <summary>
        /// Same as CloneMax, with the tag "min".
        /// </summary>
        internal QualeliaHDChannelReader CloneMin()
        {
            var clone = new QualeliaHDChannelReader(m_qualeliaHDReader, m_signal);
            clone.m_infoFields = m_infoFields; //do NOT duplicate! it's very expensive, and also totally unnmecessary
            clone.m_id.Tag = "min";
            return clone;
        }

        /// <summary>
        /// Builds a reference string of the form {hd:host\store\kind}name, where kind is "t" for
        /// text, "do" for digital and "ao" for every other channel, including ones Analog reports
        /// false for.
        /// </summary>
        internal string HDString()
        {
            string signalKind = "t";
            if (!Text)
            {
                if (Digital)
                    signalKind = "do";
                else
                    signalKind = "ao";
            }
            // The suppress flag is set only around the ToString call and cleared straight after,
            // so later uses of the id see it unset again.
            m_id.m_bSuppresTag = true;
            var channelName = m_id.ToString();
            m_id.m_bSuppresTag = false;
            return "{hd:" + m_qualeliaHDReader.m_hdStore.Id.ServerHost + "\\" + m_qualeliaHDReader.m_hdStore.Id.StoreName + "\\" + signalKind + "}" + channelName;
        }

        public override ChannelID GetID()
        {
            return m_id;
        }

        public virtual XBaseType DefaultXBaseType
        {
            get
            {
                return XBaseType.TIME;
            }
        }

        /// <summary>
        /// MarshalAs U1 makes the bool cross interop as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool HasXBaseType(XBaseType xBaseType)
        {
            // Only DEFAULT and TIME are accepted; every query and incremental-read entry point
            // throws ArgumentException for any other value.
            switch (xBaseType)
            {
                case XBaseType.DEFAULT:
                case XBaseType.TIME:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Overloads without an x-base forward DEFAULT, which HasXBaseType accepts.
        /// </summary>
        public virtual void QueryData(out float xBase, out float xOffset, out object data)
        {
            this.QueryData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out long[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out int[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out short[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out bool[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out double[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(out float xBase, out float xOffset, out float[] data)
        {
            this.QueryTypedData(XBaseType.DEFAULT, out xBase, out xOffset, out data);
        }

        /// <summary>
        /// Untyped query: unlike the typed ones it skips the text and equidistance checks, sets
        /// expectedType to Unknown and returns whatever array the querier produced, or an empty
        /// float array when that is null.
        /// </summary>
        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out object data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");
            expectedType = ChannelTypeEnum.Unknown;
            this.QueryDataBaseImpl(out xBase, out xOffset, out data);
            if (data == null)
            {
                data = new float[0];
            }
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out long[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out int[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out short[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out bool[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out double[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void QueryData(XBaseType baseType, out float xBase, out float xOffset, out float[] data)
        {
            this.QueryTypedData(baseType, out xBase, out xOffset, out data);
        }

        public virtual void InitIncrementalRead(out float xBase, out float xOffset)
        {
            this.InitIncrementalRead(XBaseType.DEFAULT, out xBase, out xOffset);
        }

        /// <summary>
        /// Outputs are zeroed first, so xBase and xOffset stay 0 here; callers get real values only
        /// from QueryData.
        /// </summary>
        public virtual void InitIncrementalRead(XBaseType baseType, out float xBase, out float xOffset)
        {
            xBase = 0;
            xOffset = 0;
            m_qualeliaHDReader.CheckConnection();

            // Resetting expectedType to Unknown means every incremental read returns empty and 0
            // until expectedType is set to a concrete type again, for example by a typed QueryData
            // call.
            expectedType = ChannelTypeEnum.Unknown;
            if (Text)
                throw new NotSupportedException("No numeric data in channel, the channel is a textchannel");
            if (NonEquidistant)
                throw new NotSupportedException("No equidistant data in channel");
            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");
            // The true argument marks the querier as incremental, as opposed to the one-shot
            // querier in QueryDataBaseImpl.
            this.m_incQuerier = new QualeliaHDNumericQuerier(this, true);
        }

        /// <summary>
        /// Dispatches on expectedType to the matching typed read and boxes the array; Unknown gives
        /// an empty float array and 0, and Text or any other value throws NotSupportedException.
        /// </summary>
        public virtual int IncrementalRead(int numberOfSamples, out object data)
        {
            m_qualeliaHDReader.CheckConnection();

            data = null;
            ChannelTypeEnum origType = expectedType;
            switch (origType)
            {
                case ChannelTypeEnum.Unknown:
                    {
                        data = new float[0];
                        return 0;
                    }
                case ChannelTypeEnum.Real:
                    {
                        float[] hackingArray = null;
                        int res = this.IncrementalReadTyped(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }
                case ChannelTypeEnum.Double:
                    {
                        double[] hackingArray = null;
                        int res = this.IncrementalReadTyped(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }
                case ChannelTypeEnum.Digital:
                    {
                        bool[] hackingArray = null;
                        // This case goes through the public virtual bool overload rather than
                        // IncrementalReadTyped, so a derived override of that overload is used
                        // here.
                        int res = this.IncrementalRead(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }
                case ChannelTypeEnum.Int16:
                    {
                        Int16[] hackingArray = null;
                        int res = this.IncrementalReadTyped(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }
                case ChannelTypeEnum.Int32:
                    {
                        Int32[] hackingArray = null;
                        int res = this.IncrementalReadTyped(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }
                case ChannelTypeEnum.Int64:
                    {
                        Int64[] hackingArray = null;
                        int res = this.IncrementalReadTyped(numberOfSamples, out hackingArray);
                        data = hackingArray;
                        return res;
                    }

                default: throw new NotSupportedException();
            }
        }

        public virtual int IncrementalRead(int numberOfSamples, out bool[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        public virtual int IncrementalRead(int numberOfSamples, out long[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        public virtual int IncrementalRead(int numberOfSamples, out int[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        public virtual int IncrementalRead(int numberOfSamples, out short[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        public virtual int IncrementalRead(int numberOfSamples, out double[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        public virtual int IncrementalRead(int numberOfSamples, out float[] data)
        {
            return this.IncrementalReadTyped(numberOfSamples, out data);
        }

        /// <summary>
        /// Skips forward without a type check; like the reads it throws when InitIncrementalRead
        /// has not run, and returns the count the querier reports via ref.
        /// </summary>
        public virtual int SkipIncrementalRead(int numberOfSamples)
        {
            m_qualeliaHDReader.CheckConnection();

            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            qr.SkipIncrementalRead(ref numberOfSamples);
            return numberOfSamples;
        }

        /// <summary>
        /// Disposes the querier and clears the field; it skips the connection check, and a second
        /// call without a new init throws InvalidOperationException.
        /// </summary>
        public virtual void StopIncrementalRead()
        {
            var qr = m_incQuerier;
            if (qr == null)
                throw new InvalidOperationException("Incremental read not initialized");
            qr.Dispose();
            m_incQuerier = null;
        }

        public virtual void QueryNEData(out double[] timestamps, out object data)
        {
            this.QueryNEData(XBaseType.DEFAULT, out timestamps, out data);
        }

        public virtual void QueryNEData(out double[] timestamps, out string[] data)
        {
            this.QueryNEData(XBaseType.DEFAULT, out timestamps, out data);
        }

        /// <summary>
        /// Numeric non-equidistant data is never available from this reader, since NonEquidistant
        /// is true only for text channels.
        /// </summary>
        public virtual void QueryNEData(out double[] timestamps, out bool[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(out double[] timestamps, out int[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(out double[] timestamps, out short[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(out double[] timestamps, out double[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(out double[] timestamps, out float[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        /// <summary>
        /// Untyped text query: checks the x-base, then delegates to the string[] overload, which
        /// repeats that check and adds the connection and text checks.
        /// </summary>
        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out object data)
        {
            String[] hacky = null;

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            hacky = null;
            QueryNEData(baseType, out timestamps, out hacky);
            data = hacky;
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out string[] data)
        {
            m_qualeliaHDReader.CheckConnection();

            if (!HasXBaseType(baseType))
                throw new ArgumentException("data does not have xbase type");

            if (!Text)
                throw new NotSupportedException("This is not a text channel");

            // The text querier runs against this reader, and its timestamps and values are copied
            // to arrays with LINQ ToArray.
            var qr = new QualeliaHDTextQuerier(this);
            timestamps = qr.TimeStamps.ToArray();
            data = qr.Data.ToArray();
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out bool[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out int[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out short[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out double[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        public virtual void QueryNEData(XBaseType baseType, out double[] timestamps, out float[] data)
        {
            throw new NotSupportedException("No non-equidistant data in channel");
        }

        /// <summary>
        /// Each get wraps the live dictionary in a new read-only view without copying it, so later
        /// changes show through; for an instance from the id-only constructor the field is null and
        /// the wrapper constructor throws.
        /// </summary>
        public virtual IDictionary<string, string> InfoFields
        {
            get
            {
                return new ReadOnlyDictionary<string, string>(this.m_infoFields);
            }
        }

        public virtual bool Analog
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Camera signals count as analog along with the time and length analog types; the
                // enum values are compared after casting both sides to Enumeration.
                if ((Enumeration)this.m_signal.Type == (Enumeration)LogicalType.TimeAnalog
                    || (Enumeration)this.m_signal.Type == (Enumeration)LogicalType.LengthAnalog
                    || (Enumeration)this.m_signal.Type == (Enumeration)LogicalType.TimeCamera)
                    return true;
                return false;
            }
        }

        public virtual bool Digital
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Time and length digital signals both count as digital.
                if ((Enumeration)this.m_signal.Type == (Enumeration)LogicalType.TimeDigital
                    || (Enumeration)this.m_signal.Type == (Enumeration)LogicalType.LengthDigital)
                    return true;
                return false;
            }
        }

        public virtual bool Text
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Time and length text signals both count as text; this drives NonEquidistant,
                // ChannelType and the checks in every query path.
                if ((Enumeration)this.m_signal.Type == (Enumeration)LogicalType.TimeText
                    || (Enumeration)this.m_signal.Type == (Enumeration)LogicalType.LengthText)
                    return true;
                return false;
            }
        }

        public virtual bool NonEquidistant
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Text is the only case treated as non-equidistant, so numeric queries reject
                // exactly the text channels.
                return this.Text;
            }
        }

        public virtual ChannelTypeEnum ChannelType
        {
            get
            {
                // Text and Digital come from the signal type; every other channel reports
                // cachedOrigType, which the shown constructor sets to Unknown for non-text
                // channels.
                if (this.Text)
                    return ChannelTypeEnum.Text;
                if (this.Digital)
                    return ChannelTypeEnum.Digital;
                return this.cachedOrigType;
            }
        }

        public virtual String Name
        {
            get
            {
                // Empty when the signal has no text block; otherwise the tag set by CloneMax or
                // CloneMin is appended with a dot, e.g. "Speed.max".
                if (m_signal.Text == null)
                    return "";
                if (String.IsNullOrEmpty(m_id.Tag))
                    return m_signal.Text.Name;
                return m_signal.Text.Name + "." + m_id.Tag;
            }
        }

        public virtual String Unit
        {
            get
            {
                // The unit and both comments fall back to an empty string when the signal has no
                // text block.
                if (m_signal.Text != null)
                    return m_signal.Text.Unit;
                return "";
            }
        }

        public virtual String Comment1
        {
            get
            {
                if (m_signal.Text != null)
                    return m_signal.Text.Comment1;
                return "";
            }
        }

        public virtual String Comment2
        {
            get
            {
                if (m_signal.Text != null)
                    return m_signal.Text.Comment2;
                return "";
            }
        }

        public virtual float GetXBase(XBaseType baseType)
        {
            // Always throws; the x-base is only known from the xBase output of QueryData.
            throw new NotSupportedException("Query the data in order to know the xbase");
        }

        public virtual QualeliaReader Parent
        {
            get
            {
                return this.m_qualeliaHDReader;
            }
        }
    }
}
