/*
 * Holds the writer settings for a dynamic-event store: an array of signals and an array of folders
 * on top of the shared writer config. It also turns whole configs into text and back. XML goes
 * through DataContractSerializer, which uses the DataMember fields. JSON goes through
 * System.Text.Json, which works from public properties such as Signals and Folders. GetSignals
 * hands the signal array to the base class.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
    [DataContract]
    public class DynEventWriterConfig : HdWriterConfig
    {
        [DataMember]
        private DynEventWriterSignal[] signals;

        [DataMember]
        private DynEventFolder[] folders;

        public DynEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, DynEventWriterSignal[] signals, long originStamp)
            : this(origin, storeId, signals, originStamp, false)
        {
        }

        /// <summary>
        /// Offline is passed through to the base class, while the shorter overload above fixes it
        /// to false.
        /// </summary>
        public DynEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, DynEventWriterSignal[] signals, long originStamp, bool offline)
        : base(origin, storeId, originStamp, offline)
        {
            this.signals = signals;
        }

        /// <summary>
        /// Leaves signals null, so GetSignals returns null until Signals is set.
        /// </summary>
        public DynEventWriterConfig(HdWriterOrigin origin, HdStoreId storeId, long originStamp)
            : base(origin, storeId, originStamp, false)
        {
        }
        /// <summary>
        /// The parameterless constructor lets System.Text.Json create an instance;
        /// DataContractSerializer creates objects without calling it.
        /// </summary>
        public DynEventWriterConfig()
            : base(null, null, 0, false)
        {
        }

        public DynEventWriterSignal[] Signals
        {
            get { return signals; }
            set { signals = value; }
        }

        public DynEventFolder[] Folders
        {
            get { return folders; }
            set { folders = value; }
        }

        public override HdStoreType Type
        {
            get { return HdStoreType.DynEvent; }
        }

        public static string Serialize(DynEventWriterConfig input)
        {
            // Built from the runtime type, so a derived config is written under its own data
            // contract rather than as this type.
            DataContractSerializer m_serializer = new DataContractSerializer(input.GetType());
            using (var outputWriter = new StringWriter())
            {
                using (var writer = new XmlTextWriter(outputWriter))
                {
                    m_serializer.WriteObject(writer, input);
                    return outputWriter.GetStringBuilder().ToString();
                }
            }
        }
        public static DynEventWriterConfig Deserialize(string input)
        {
            DataContractSerializer m_serializer = new DataContractSerializer(typeof(DynEventWriterConfig));
            using (var inputReader = new StringReader(input))
            {
                XmlReader reader = XmlReader.Create(inputReader);
                // The as-cast yields null rather than throwing if the object read is not a
                // DynEventWriterConfig.
                return m_serializer.ReadObject(reader) as DynEventWriterConfig;
            }
        }
               
        public static string SerializeJson(DynEventWriterConfig input)
        {
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
            // Passing input.GetType() writes the public properties of the runtime type, not only
            // those declared here.
            return System.Text.Json.JsonSerializer.Serialize(input, input.GetType(), options);
        }
        public static DynEventWriterConfig DeserializeJson(string json)
        {
            System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
            return System.Text.Json.JsonSerializer.Deserialize<DynEventWriterConfig>(json, options);
        }
        
        protected override HdWriterSignal[] GetSignals()
        {
            // Returns the stored array itself, not a copy, so changes made through the result show
            // in this config.
            var retVal = signals;
            return retVal;
        }
    }
}
