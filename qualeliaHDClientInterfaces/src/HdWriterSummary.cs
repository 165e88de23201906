using System.Collections.Generic;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// Result of checking a writer configuration; only Valid has the value 0.
    /// </summary>
    public enum WriterConfigResult
    {
        Valid = 0,
        Error = 1,
        Conflict = 2,
        CannotConnect = 3,
        /// <summary>
        /// The server has not finished checking the configuration yet; set it again to get the result.
        /// </summary>
        Pending = 4,
        // names the callers use for the same results
        Success = Valid,
        OK = Valid,
        Ok = Valid,
        Failure = Error,
        Conflicting = Conflict,
    }

    /// <summary>
    /// Result of checking one writer configuration, with its errors and conflicts.
    /// </summary>
    public interface IHdWriterSummary
    {
        HdWriterOrigin Origin { get; }
        HdStoreId StoreId { get; }

        WriterConfigResult Result { get; }
        IList<HdValidationMessage> Errors { get; }
        IList<HdWriterConflict> Conflicts { get; }

        HdWriterTag Tag { get; }
    }
}
