/*
 * Carries the acknowledgement reply for events in one store: its stamp, comment, three user names
 * and the acknowledged items. All of these are set in one constructor call and serialized as a
 * data contract. ByteSize estimates the payload by adding fixed sizes to the size of each string.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace qualelia.HD.Common
{
    [DataContract]
    public class EventAckResponse : HdReaderResponse
    {
        [DataMember]
        public String StoreName;

        [DataMember]
        public long AckStamp;

        [DataMember]
        public String AckComment;

        /// <summary>
        /// The contract Name differs from the field name, so renaming UserHd leaves the serialized
        /// element unchanged, while changing Name does change it.
        /// </summary>
        [DataMember(Name = "HdUserName")]
        public String UserHd;

        [DataMember(Name = "OsUserName")]
        public String UserOs;

        [DataMember(Name = "ClientUserName")]
        public String UserClient;

        [DataMember]
        public EventAckItem[] Items = null;

        public EventAckResponse(String store, long stamp, String comment, String userHd, String userOs, String userClient, EventAckItem[] items)
            : base(-1)
        {
            StoreName = store;
            AckStamp = stamp;
            AckComment = comment;
            UserHd = userHd;
            UserOs = userOs;
            UserClient = userClient;
            Items = items;
        }

        public override int ByteSize
        {
            get
            {
                // Starts at eight bytes for AckStamp, then adds the five strings.
                int bSize = sizeof(long);
                bSize += ByteSizeCalulator.Calculate(StoreName);
                bSize += ByteSizeCalulator.Calculate(AckComment);
                bSize += ByteSizeCalulator.Calculate(UserHd);
                bSize += ByteSizeCalulator.Calculate(UserOs);
                bSize += ByteSizeCalulator.Calculate(UserClient);
                if (Items != null)
                {
                    // Each item adds a fixed eight bytes plus its EventId size, so two items add
                    // 16 bytes plus both ids; a null Items array adds nothing.
                    bSize += Items.Length * sizeof(long);
                    foreach (EventAckItem item in Items)
                    {
                        bSize += ByteSizeCalulator.Calculate(item.EventId);
                    }
                }
                return bSize;
            }
        }
    }
}
