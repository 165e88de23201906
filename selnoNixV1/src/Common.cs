/*
 * Declares two protobuf enums whose OriginalName attributes link each C# member to its schema
 * name, used by protobuf reflection and JSON.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace selnoNix.V1 {

  #region Enums
  public enum AckType {
    /// <summary>
    /// Zero is the proto3 default, so an unset field reads as Unspecified.
    /// </summary>
    [pbr::OriginalName("ACK_TYPE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("ACK_TYPE_ACKNOWLEDGED")] Acknowledged = 1,
    [pbr::OriginalName("ACK_TYPE_NOT_ACKNOWLEDGED")] NotAcknowledged = 2,
    [pbr::OriginalName("ACK_TYPE_PENDING")] Pending = 3,
  }

  public enum AggregationAlgorithmType {
    /// <summary>
    /// The numbers, not the names, go on the wire, so changing them breaks existing data.
    /// </summary>
    [pbr::OriginalName("AGGR_ALGO_TYPE_UNSPECIFIED")] AggrAlgoTypeUnspecified = 0,
    [pbr::OriginalName("AGGR_ALGO_TYPE_MIN_MAX_AVG_DOWNSAMPLING")] AggrAlgoTypeMinMaxAvgDownsampling = 1,
    [pbr::OriginalName("AGGR_ALGO_TYPE_LINEAR_INTERPOLATION_DOWNSAMPLING")] AggrAlgoTypeLinearInterpolationDownsampling = 2,
  }

  #endregion

}

#endregion Designer generated code
