using System;
using qualelia.Logging;
using qualelia.Utility;
using qualelia.HD.Core;
using qualelia.HD.Meta;
using qualelia.HD.Common;
using qualelia.HD.Client;
using qualelia.HD.Client.Files.Properties;
using System.Linq;
using System.IO;
using qualelia.Processing;
using qualelia.Data;
using qualelia.nordaVo;

namespace qualelia.HD.Client.Files.Plugins
{
    //base struct with only the essential info for each request, no further info needed
    internal abstract class DatConversionRequest
    {
        /// <summary>
        /// Set by every derived constructor; the base leaves both fields null.
        /// </summary>
        public Blob QueryObject;
        public FileConversionRequest FileRequest;

        protected DatConversionRequest() 
        { }
    }

    //request for a blob, read with a meta data reader
    internal class DatConversionRequestBlob : DatConversionRequest
    {
        public MetaDataReader Reader;
        public DatConversionRequestBlob(FileConversionRequest request, MetaDataReader reader, Blob blob)
        {
            this.Reader = reader;
            this.QueryObject = blob;
            this.FileRequest = request;
        }
    }

    //request for a blob within a time interval
    internal class DatConversionRequestFeature : DatConversionRequest
    {
        public TimeInterval Time;

        public DatConversionRequestFeature(FileConversionRequest request, long begin, Blob blob)
        {
            this.QueryObject = blob;
            this.FileRequest = request;
            // A begin index alone gives an interval built from that single value.
            this.Time = new TimeInterval(begin);
        }

        public DatConversionRequestFeature(FileConversionRequest request, TimeInterval time, Blob blob)
        {
            this.Time = time;
            this.QueryObject = blob;
            this.FileRequest = request;
        }
    }

    //structure containing the information about a dat signal
    internal class FileConversionRequest : IComparable<FileConversionRequest>
    {
        #region types

        //value ranges to be processed after the query results come
        internal class ProcessingInfo
        {
            public double xMin;
            public double xMax;
            public double min;
            public double max;

            public ProcessingInfo(Double MinX, Double MaxX, Double Min, Double Max)
            {
                this.xMin = MinX;
                this.xMax = MaxX;
                this.min = Min;
                this.max = Max;
            }

        };

        //structure describing the request starting at the first index
        internal class indexRequest
        {
            public long firstIndex;
            /// <summary>
            /// Built from firstIndex, so the interval and the index start out matching.
            /// </summary>
            public TimeInterval ti;
            public Container<DimensionProj, string> requestSpecs;

            public indexRequest(long index)
            {
                this.firstIndex = index;
                ti = new TimeInterval(index);
                // Holds one entry per Dimension value, up to Dimension.__Count.
                requestSpecs = Container<DimensionProj, string>.Create(Dimension.__Count);
            }
        };

        #endregion types

        #region fields

        public UInt16 iSignalIndex;
        public FileType icFileType;
        public QualeliaFileChannelReader AIXFileRder;        //handle to the open file reader
        public BaseWriterSignal columnData;             //return signal dimensions here to write into .dat
        public ProcessingInfo processInfo;              //pending operations with the results
        public DatFileInfoField infoField;
        public indexRequest request;                    //range of values to request from the database
        public DatChannel channel;
        #endregion fields

        //constructors
        public FileConversionRequest(QualeliaFileChannelReader ifile)
        {
            columnData = null;
            processInfo = null;
            request = null;
            // ushort.MaxValue and FileType.Unknown mark a request that has no signal assigned yet.
            iSignalIndex = ushort.MaxValue;
            icFileType = FileType.Unknown;
            channel = null;
            this.AIXFileRder = ifile;
        }

        //check if signal is originally a TIME signal. If yes, ignore original channel name and send empty string
        public bool NoValidName()
        {
            // A type value of zero counts as having no valid name as well as the time and index
            // types, so the original name is replaced by an empty string for all of these.
            return icFileType == FileType.SignalName_TIME || icFileType == FileType.SignalName_TIME_BASIS || icFileType == 0 || icFileType == FileType.INDEX;
        }
        public XBaseType XBaseType
        {
            get
            {
                // Every X dimension that is not time counts as length. This needs columnData set,
                // or it throws.
                return columnData.TypeData.X.IsTime() ? XBaseType.TIME : XBaseType.LENGTH;
            }
        }

        public int CompareTo(FileConversionRequest other)
        {
            // Requests sort by channel number, so channel must not be null on either side of the
            // comparison.
            return this.channel.ChannelNumber.CompareTo(other.channel.ChannelNumber);
        }
    };
}
