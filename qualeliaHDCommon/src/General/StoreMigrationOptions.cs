/*
 * Holds store migration settings for data-contract serialization, defaulting to ten transfer
 * attempts.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common.General
{
    [DataContract]
    public class StoreMigrationOptions
    {
        [DataMember] private int maxTransferAttempts;


        /// <summary>
        /// Deserialization by the data contract serializer does not run this constructor, so the
        /// default of 10 holds only for instances created with new.
        /// </summary>
        public StoreMigrationOptions()
        {
            maxTransferAttempts = 10; //default
        }

        public int MaxTransferAttempts
        {
            get => maxTransferAttempts;
            set => maxTransferAttempts = value;
        }
    }
}
