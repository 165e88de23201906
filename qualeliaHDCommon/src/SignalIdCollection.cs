using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common 
{
    /// <summary>
    /// SignalId-collections, used by inspector to store signal id, but can also be used by other applications
    /// </summary>
    [DataContract]
    public class SignalIdCollection
    {
        /// <summary>List of signal ids</summary>
        [DataMember]
        public List<string> SignalIds { get; set; }

        /// <summary>
        /// Stored as a plain int under a fixed contract name, so renaming the property leaves
        /// serialized data readable.
        /// </summary>
        [DataMember(Name="signalIdMode")]
        private int signalIdMode { get; set; }

        /// <summary>Constructor</summary>
        public SignalIdCollection() 
        {   }

        /// <summary>Mode by which signal ids are displayed (SName, SApp etc)</summary>
        /// <seealso cref="HdTreeMode"/>
        public HdTreeMode SignalIdMode
        {
            // The enum cast does not validate. An int with no HdTreeMode member passes through as
            // is.
            get => (HdTreeMode)signalIdMode;
            set => signalIdMode = (int)value;
        }
		
    }
}
