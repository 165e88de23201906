using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Active backup task
    /// </summary>
    [DataContract]
    public class BackupActive
    {
        /// <summary>
        /// Task id
        /// </summary>
        [DataMember] public int TaskId;
        /// <summary>
        /// Progress percentage (0..100)
        /// </summary>
        [DataMember] public float PctProgress;
        /// <summary>
        /// Estimation of backup task end time (UTC)
        /// </summary>
        [DataMember] public DateTime EndTimeEstimation;
        /// <summary>
        /// Backup result (including info about the task being backuped)
        /// </summary>
        [DataMember] public BackupResult Result;

        /// <summary />
        public BackupActive(int taskId,float pctProgress,DateTime endTimeEstimation,BackupResult result)
        {
            // Fields are copied as given with no range check, so PctProgress outside 0..100 is
            // kept unchanged.
            TaskId = taskId;
            Result = result;
            EndTimeEstimation = endTimeEstimation;
            PctProgress = pctProgress;
        }
    }
}
