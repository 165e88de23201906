/*
 * Protocol buffer message classes for two messages: a request naming channels with an aggregation
 * mode, level and preferred timebase, and a per-channel response carrying a start timestamp, step,
 * data type, one of raw or aggregated data, and a list of timestamps. In each class, Parser builds
 * instances, MergeFrom(CodedInputStream) hands the bytes to InternalMergeFrom, which dispatches on
 * wire tags, while WriteTo routes to InternalWriteTo and CalculateSize counts the bytes for the
 * same fields. Scalar and enum fields equal to their default are not written, counted or merged,
 * so those three methods must stay in step. Unrecognised tags land in _unknownFields and are
 * written back out after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace selnoNix.V1 {

  #region Messages
  /// <summary>
  ///Request for getting calculated live values
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class GetLiveTimeDataRequest : pb::IMessage<GetLiveTimeDataRequest>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; its factory makes an empty message that parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<GetLiveTimeDataRequest> _parser = new pb::MessageParser<GetLiveTimeDataRequest>(() => new GetLiveTimeDataRequest());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not handle; it stays null until
    /// one arrives, which is why each use checks for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<GetLiveTimeDataRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 25 is this message's position in the reflection descriptor's message list; it must
      // match that order, or reflection and diagnostic formatting will describe the wrong type.
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.MessageTypes[25]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetLiveTimeDataRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetLiveTimeDataRequest(GetLiveTimeDataRequest other) : this() {
      // The repeated field is cloned so the copy and the original do not share one list; the enum
      // and number fields are plain value copies.
      channelIds_ = other.channelIds_.Clone();
      mode_ = other.mode_;
      aggregationLevel_ = other.aggregationLevel_;
      preferredTimebase_ = other.preferredTimebase_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetLiveTimeDataRequest Clone() {
      return new GetLiveTimeDataRequest(this);
    }

    /// <summary>Field number for the "channel_ids" field.</summary>
    public const int ChannelIdsFieldNumber = 1;
    /// <summary>
    /// Codec for field 1 with tag 10 (field 1 shifted left by 3, wire type 2, length-delimited);
    /// each channel id is written as its own tagged string.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_channelIds_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// Readonly and never null; callers add or clear entries through ChannelIds rather than
    /// replacing the list.
    /// </summary>
    private readonly pbc::RepeatedField<string> channelIds_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> ChannelIds {
      get { return channelIds_; }
    }

    /// <summary>Field number for the "mode" field.</summary>
    public const int ModeFieldNumber = 2;
    /// <summary>
    /// Defaults to Level, and that value counts as unset, so a request whose mode is Level sends no
    /// bytes for this field.
    /// </summary>
    private global::selnoNix.V1.AggregationRequestMode mode_ = global::selnoNix.V1.AggregationRequestMode.Level;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::selnoNix.V1.AggregationRequestMode Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    /// <summary>Field number for the "aggregation_level" field.</summary>
    public const int AggregationLevelFieldNumber = 3;
    /// <summary>
    /// Zero is the unset value: it is not written, counted in the size, hashed or merged.
    /// </summary>
    private int aggregationLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AggregationLevel {
      get { return aggregationLevel_; }
      set {
        aggregationLevel_ = value;
      }
    }

    /// <summary>Field number for the "preferred_timebase" field.</summary>
    public const int PreferredTimebaseFieldNumber = 4;
    /// <summary>
    /// Zero means unset here, so a timebase of 0 cannot be told apart from an absent one once on
    /// the wire.
    /// </summary>
    private long preferredTimebase_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long PreferredTimebase {
      get { return preferredTimebase_; }
      set {
        preferredTimebase_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetLiveTimeDataRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(GetLiveTimeDataRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares element by element in order, so the same ids in a
      // different order make two requests unequal.
      if(!channelIds_.Equals(other.channelIds_)) return false;
      if (Mode != other.Mode) return false;
      if (AggregationLevel != other.AggregationLevel) return false;
      if (PreferredTimebase != other.PreferredTimebase) return false;
      // Unknown fields take part too, so requests that differ only in unrecognised data are not
      // equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The channel list is hashed even when empty; the fields below contribute only when
      // non-default, matching what InternalWriteTo emits.
      hash ^= channelIds_.GetHashCode();
      if (Mode != global::selnoNix.V1.AggregationRequestMode.Level) hash ^= Mode.GetHashCode();
      if (AggregationLevel != 0) hash ^= AggregationLevel.GetHashCode();
      if (PreferredTimebase != 0L) hash ^= PreferredTimebase.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the library, which calls InternalWriteTo on a buffer-based write context.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Known fields go out in field-number order: the repeated strings first, then the
      // non-default scalars, then any unknown fields.
      channelIds_.WriteTo(ref output, _repeated_channelIds_codec);
      if (Mode != global::selnoNix.V1.AggregationRequestMode.Level) {
        // Tag 16 is field 2 with wire type 0 (varint).
        output.WriteRawTag(16);
        output.WriteEnum((int) Mode);
      }
      if (AggregationLevel != 0) {
        // Tag 24 is field 3, varint; a negative level takes ten bytes because int32 values are
        // sign-extended to 64 bits before encoding.
        output.WriteRawTag(24);
        output.WriteInt32(AggregationLevel);
      }
      if (PreferredTimebase != 0L) {
        // Tag 32 is field 4, varint.
        output.WriteRawTag(32);
        output.WriteInt64(PreferredTimebase);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Adds, for each id, one tag byte plus the string's length prefix and its UTF-8 bytes.
      size += channelIds_.CalculateSize(_repeated_channelIds_codec);
      if (Mode != global::selnoNix.V1.AggregationRequestMode.Level) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (AggregationLevel != 0) {
        // Every field number here is below 16, so each tag fits in one byte; for example
        // AggregationLevel = 300 costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AggregationLevel);
      }
      if (PreferredTimebase != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(PreferredTimebase);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(GetLiveTimeDataRequest other) {
      if (other == null) {
        return;
      }
      // The other request's ids are appended rather than replacing these, so merging twice from
      // the same source leaves duplicate ids.
      channelIds_.Add(other.channelIds_);
      // Values are copied only when the source holds a non-default value, so merging can never
      // reset Mode to Level or a number back to zero.
      if (other.Mode != global::selnoNix.V1.AggregationRequestMode.Level) {
        Mode = other.Mode;
      }
      if (other.AggregationLevel != 0) {
        AggregationLevel = other.AggregationLevel;
      }
      if (other.PreferredTimebase != 0L) {
        PreferredTimebase = other.PreferredTimebase;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to the library, which drives InternalMergeFrom over the stream's buffer.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a later occurrence of a scalar
      // tag overwrites the value read earlier.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // The unrecognised field is stored whole so it survives a later write.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each tag-10 entry appends one id, so ids spread across many tags accumulate in
            // arrival order.
            channelIds_.AddEntriesFrom(ref input, _repeated_channelIds_codec);
            break;
          }
          case 16: {
            // The number is cast without a range check, so an enum value not defined here is kept
            // as that raw number.
            Mode = (global::selnoNix.V1.AggregationRequestMode) input.ReadEnum();
            break;
          }
          case 24: {
            AggregationLevel = input.ReadInt32();
            break;
          }
          case 32: {
            PreferredTimebase = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///Response with data for a channel of on time level
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class GetTimeLevelChannelDataResponse : pb::IMessage<GetTimeLevelChannelDataResponse>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser; its factory makes an empty response for InternalMergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<GetTimeLevelChannelDataResponse> _parser = new pb::MessageParser<GetTimeLevelChannelDataResponse>(() => new GetTimeLevelChannelDataResponse());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<GetTimeLevelChannelDataResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 26 must match this message's position in the reflection descriptor's message list.
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetTimeLevelChannelDataResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetTimeLevelChannelDataResponse(GetTimeLevelChannelDataResponse other) : this() {
      // Copies the scalars and clones the timestamp list; the switch clones the active oneof
      // member through its own Clone, and when DataCase is None neither branch runs, so the copy
      // has no data either.
      channelId_ = other.channelId_;
      startTimestamp_ = other.startTimestamp_;
      step_ = other.step_;
      dataType_ = other.dataType_;
      neTimestamps_ = other.neTimestamps_.Clone();
      switch (other.DataCase) {
        case DataOneofCase.RawData:
          RawData = other.RawData.Clone();
          break;
        case DataOneofCase.AggregatedChannels:
          AggregatedChannels = other.AggregatedChannels.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetTimeLevelChannelDataResponse Clone() {
      return new GetTimeLevelChannelDataResponse(this);
    }

    /// <summary>Field number for the "channel_id" field.</summary>
    public const int ChannelIdFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string, never null; empty counts as unset and is neither written nor
    /// hashed.
    /// </summary>
    private string channelId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ChannelId {
      get { return channelId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, keeping the non-null state that the
        // Length checks elsewhere rely on.
        channelId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "start_timestamp" field.</summary>
    public const int StartTimestampFieldNumber = 2;
    /// <summary>
    /// Zero counts as unset and is not written or merged.
    /// </summary>
    private long startTimestamp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long StartTimestamp {
      get { return startTimestamp_; }
      set {
        startTimestamp_ = value;
      }
    }

    /// <summary>Field number for the "step" field.</summary>
    public const int StepFieldNumber = 3;
    /// <summary>
    /// Zero counts as unset and is not written or merged.
    /// </summary>
    private long step_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long Step {
      get { return step_; }
      set {
        step_ = value;
      }
    }

    /// <summary>Field number for the "data_type" field.</summary>
    public const int DataTypeFieldNumber = 4;
    /// <summary>
    /// Unspecified is the default and is not written.
    /// </summary>
    private global::selnoNix.V1.DataType dataType_ = global::selnoNix.V1.DataType.Unspecified;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::selnoNix.V1.DataType DataType {
      get { return dataType_; }
      set {
        dataType_ = value;
      }
    }

    /// <summary>Field number for the "raw_data" field.</summary>
    public const int RawDataFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::selnoNix.V1.RawData RawData {
      // Returns data_ only when the case says it holds RawData; otherwise null, even though data_
      // may hold the other member.
      get { return dataCase_ == DataOneofCase.RawData ? (global::selnoNix.V1.RawData) data_ : null; }
      set {
        data_ = value;
        // Assigning null clears the oneof to None; assigning a value replaces whichever member was
        // set before, including AggregatedChannels.
        dataCase_ = value == null ? DataOneofCase.None : DataOneofCase.RawData;
      }
    }

    /// <summary>Field number for the "aggregated_channels" field.</summary>
    public const int AggregatedChannelsFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::selnoNix.V1.AggregatedData AggregatedChannels {
      // Mirrors RawData: returns data_ only when the case is AggregatedChannels, otherwise null.
      get { return dataCase_ == DataOneofCase.AggregatedChannels ? (global::selnoNix.V1.AggregatedData) data_ : null; }
      set {
        data_ = value;
        dataCase_ = value == null ? DataOneofCase.None : DataOneofCase.AggregatedChannels;
      }
    }

    /// <summary>Field number for the "ne_timestamps" field.</summary>
    public const int NeTimestampsFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 with wire type 2, so the timestamps are written packed into one
    /// length-delimited block.
    /// </summary>
    private static readonly pb::FieldCodec<long> _repeated_neTimestamps_codec
        = pb::FieldCodec.ForInt64(58);
    /// <summary>
    /// Readonly and never null; entries are changed through NeTimestamps, not by swapping the list.
    /// </summary>
    private readonly pbc::RepeatedField<long> neTimestamps_ = new pbc::RepeatedField<long>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<long> NeTimestamps {
      get { return neTimestamps_; }
    }

    /// <summary>
    /// Single storage slot for the data oneof; dataCase_ records which member it holds, and the two
    /// must change together, as the setters and ClearData do.
    /// </summary>
    private object data_;
    /// <summary>Enum of possible cases for the "data" oneof.</summary>
    public enum DataOneofCase {
      /// <summary>
      /// Case values equal the members' field numbers, 5 and 6.
      /// </summary>
      None = 0,
      RawData = 5,
      AggregatedChannels = 6,
    }
    private DataOneofCase dataCase_ = DataOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DataOneofCase DataCase {
      get { return dataCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearData() {
      // Resets both the case and the slot so neither getter returns the old member.
      dataCase_ = DataOneofCase.None;
      data_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetTimeLevelChannelDataResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(GetTimeLevelChannelDataResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality here compares by value, character by character.
      if (ChannelId != other.ChannelId) return false;
      if (StartTimestamp != other.StartTimestamp) return false;
      if (Step != other.Step) return false;
      if (DataType != other.DataType) return false;
      // The getters return null for the inactive member, so comparing both getters and then
      // DataCase covers each combination, including both sides having no data.
      if (!object.Equals(RawData, other.RawData)) return false;
      if (!object.Equals(AggregatedChannels, other.AggregatedChannels)) return false;
      if(!neTimestamps_.Equals(other.neTimestamps_)) return false;
      if (DataCase != other.DataCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (ChannelId.Length != 0) hash ^= ChannelId.GetHashCode();
      if (StartTimestamp != 0L) hash ^= StartTimestamp.GetHashCode();
      if (Step != 0L) hash ^= Step.GetHashCode();
      if (DataType != global::selnoNix.V1.DataType.Unspecified) hash ^= DataType.GetHashCode();
      // Only the active member is hashed, and the case number is XORed in as well, so which member
      // is set affects the hash even when the member hashes match.
      if (dataCase_ == DataOneofCase.RawData) hash ^= RawData.GetHashCode();
      if (dataCase_ == DataOneofCase.AggregatedChannels) hash ^= AggregatedChannels.GetHashCode();
      hash ^= neTimestamps_.GetHashCode();
      hash ^= (int) dataCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1, a length-delimited string.
      if (ChannelId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ChannelId);
      }
      if (StartTimestamp != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(StartTimestamp);
      }
      if (Step != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Step);
      }
      if (DataType != global::selnoNix.V1.DataType.Unspecified) {
        output.WriteRawTag(32);
        output.WriteEnum((int) DataType);
      }
      // A set oneof member is written even when it is an empty message, because its presence comes
      // from dataCase_ rather than a default-value check.
      if (dataCase_ == DataOneofCase.RawData) {
        // Tag 42 is field 5, length-delimited, followed by the nested message's length and bytes.
        output.WriteRawTag(42);
        output.WriteMessage(RawData);
      }
      if (dataCase_ == DataOneofCase.AggregatedChannels) {
        // Tag 50 is field 6, length-delimited, written the same way as RawData.
        output.WriteRawTag(50);
        output.WriteMessage(AggregatedChannels);
      }
      // The packed timestamps come after the oneof, keeping field-number order; an empty list
      // writes nothing.
      neTimestamps_.WriteTo(ref output, _repeated_neTimestamps_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ChannelId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ChannelId);
      }
      if (StartTimestamp != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTimestamp);
      }
      if (Step != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Step);
      }
      if (DataType != global::selnoNix.V1.DataType.Unspecified) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DataType);
      }
      if (dataCase_ == DataOneofCase.RawData) {
        // One tag byte plus the nested message's length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RawData);
      }
      if (dataCase_ == DataOneofCase.AggregatedChannels) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AggregatedChannels);
      }
      // For a non-empty list this is the tag, the packed length and each value's varint size; for
      // example timestamps {1, 300} give 1 + 1 + 1 + 2 = 5 bytes.
      size += neTimestamps_.CalculateSize(_repeated_neTimestamps_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(GetTimeLevelChannelDataResponse other) {
      if (other == null) {
        return;
      }
      if (other.ChannelId.Length != 0) {
        ChannelId = other.ChannelId;
      }
      if (other.StartTimestamp != 0L) {
        StartTimestamp = other.StartTimestamp;
      }
      if (other.Step != 0L) {
        Step = other.Step;
      }
      if (other.DataType != global::selnoNix.V1.DataType.Unspecified) {
        DataType = other.DataType;
      }
      // Timestamps from the other response are appended, not replaced.
      neTimestamps_.Add(other.neTimestamps_);
      // A source member is merged into this message's member of the same kind; if this message
      // held the other kind or nothing, the getter returns null, a fresh instance is assigned, and
      // the old member is dropped.
      switch (other.DataCase) {
        case DataOneofCase.RawData:
          if (RawData == null) {
            RawData = new global::selnoNix.V1.RawData();
          }
          RawData.MergeFrom(other.RawData);
          break;
        case DataOneofCase.AggregatedChannels:
          if (AggregatedChannels == null) {
            AggregatedChannels = new global::selnoNix.V1.AggregatedData();
          }
          AggregatedChannels.MergeFrom(other.AggregatedChannels);
          break;
      }

      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // ReadString reads a UTF-8 string; the result is assigned through the setter.
            ChannelId = input.ReadString();
            break;
          }
          case 16: {
            StartTimestamp = input.ReadInt64();
            break;
          }
          case 24: {
            Step = input.ReadInt64();
            break;
          }
          case 32: {
            DataType = (global::selnoNix.V1.DataType) input.ReadEnum();
            break;
          }
          case 42: {
            // The fresh builder is seeded from the current RawData when that is the active case,
            // so repeated occurrences of field 5 merge together; if AggregatedChannels was active,
            // it is replaced.
            global::selnoNix.V1.RawData subBuilder = new global::selnoNix.V1.RawData();
            if (dataCase_ == DataOneofCase.RawData) {
              subBuilder.MergeFrom(RawData);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the setter also switches dataCase_ to RawData.
            RawData = subBuilder;
            break;
          }
          case 50: {
            // Same merge-on-repeat handling as RawData, for field 6.
            global::selnoNix.V1.AggregatedData subBuilder = new global::selnoNix.V1.AggregatedData();
            if (dataCase_ == DataOneofCase.AggregatedChannels) {
              subBuilder.MergeFrom(AggregatedChannels);
            }
            input.ReadMessage(subBuilder);
            AggregatedChannels = subBuilder;
            break;
          }
          // Both encodings of field 7 are accepted: 58 for a packed block and 56 for a single
          // unpacked varint; AddEntriesFrom reads either and appends.
          case 58:
          case 56: {
            neTimestamps_.AddEntriesFrom(ref input, _repeated_neTimestamps_codec);
            break;
          }
        }
      }
    }

  }
  #endregion

}

#endregion Designer generated code
