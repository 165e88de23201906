/*
 * Defines three protobuf message types in the selnoNix.V1 namespace: an empty
 * GetHdInformationRequest; a GetHdInformationResponse holding three strings, a 64-bit integer and
 * an optional nested LicenseInformation; and the LicenseInformation message itself. Each type
 * serializes through Google.Protobuf's buffer path. WriteTo hands the message to the output
 * stream, which calls back into InternalWriteTo, and MergeFrom(CodedInputStream) calls back into
 * InternalMergeFrom in the same way. A field holding its default value is skipped on write, so
 * after a round trip a default value cannot be told apart from an absent field. Tags a type does
 * not recognise are kept in its UnknownFieldSet and written back after the known fields, and
 * equality, hashing, cloning and merging all take those unknown fields into account.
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
  /// This message declares no fields, so its only state is whatever unknown fields arrive on the
  /// wire. A freshly built instance therefore has size zero and serializes to an empty byte
  /// sequence.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class GetHdInformationRequest : pb::IMessage<GetHdInformationRequest>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose lambda supplies a new, empty instance for each parse, so parsed messages
    /// never share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<GetHdInformationRequest> _parser = new pb::MessageParser<GetHdInformationRequest>(() => new GetHdInformationRequest());
    /// <summary>
    /// Stays null until the first unrecognised field is read or merged, and every method below
    /// checks for null before using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<GetHdInformationRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this message up by its position among the file descriptor's message types. This type
      // uses index 0 and the two types below use 1 and 2, so the order must stay aligned with the
      // descriptor.
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationRequest() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationRequest(GetHdInformationRequest other) : this() {
      // The unknown fields are cloned, so later merges into the copy do not alter the original's
      // set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationRequest Clone() {
      return new GetHdInformationRequest(this);
    }
    #endregion

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetHdInformationRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(GetHdInformationRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no declared fields, two instances are equal exactly when their unknown field sets
      // compare equal, and that includes two null sets.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-null parts, so any two empty instances hash identically,
      // which keeps the hash consistent with Equals.
      int hash = 1;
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
      // Goes through the stream's raw-message path, which ends in InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Only the preserved unknown fields are written, so an instance that never received any
      // writes nothing.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must equal the byte count that InternalWriteTo produces, because enclosing messages use
      // this value as the length prefix for the nested bytes.
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(GetHdInformationRequest other) {
      if (other == null) {
        return;
      }
      // UnknownFieldSet.MergeFrom returns the combined set, so the result has to be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to the stream, which calls back into InternalMergeFrom with a parse context over
      // the same input.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop. Every tag counts as unknown here because the message declares no fields.
      while ((tag = input.ReadTag()) != 0) {
      // Consumes the whole field for this tag, value included, so the loop resumes at the next
      // tag.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
    }
  }

  /// <summary>
  /// Response message whose fields are written in field-number order: the three strings, then the
  /// integer, then the nested license.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class GetHdInformationResponse : pb::IMessage<GetHdInformationResponse>, pb::IBufferMessage {
    private static readonly pb::MessageParser<GetHdInformationResponse> _parser = new pb::MessageParser<GetHdInformationResponse>(() => new GetHdInformationResponse());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<GetHdInformationResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationResponse() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationResponse(GetHdInformationResponse other) : this() {
      // Strings are immutable and the long is a value type, so copying references is enough for
      // fields 1 to 4.
      title_ = other.title_;
      hdVersion_ = other.hdVersion_;
      apiVersion_ = other.apiVersion_;
      currentHdTime_ = other.currentHdTime_;
      // The license is mutable, so it is cloned rather than shared, and a null license stays null
      // in the copy.
      license_ = other.license_ != null ? other.license_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GetHdInformationResponse Clone() {
      return new GetHdInformationResponse(this);
    }
    #endregion

    /// <summary>Field number for the "title" field.</summary>
    public const int TitleFieldNumber = 1;
    /// <summary>
    /// Strings start as "" rather than null, and the setters reject null, so the Length checks
    /// elsewhere never meet a null reference.
    /// </summary>
    private string title_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Title {
      get { return title_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; assign "" to clear the field instead.
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hd_version" field.</summary>
    public const int HdVersionFieldNumber = 2;
    private string hdVersion_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string HdVersion {
      get { return hdVersion_; }
      set {
        hdVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "api_version" field.</summary>
    public const int ApiVersionFieldNumber = 3;
    private string apiVersion_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ApiVersion {
      get { return apiVersion_; }
      set {
        apiVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "current_hd_time" field.</summary>
    public const int CurrentHdTimeFieldNumber = 4;
    /// <summary>
    /// Zero is the default and is not written, so a value of 0 cannot be told apart from an unset
    /// field after parsing.
    /// </summary>
    private long currentHdTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long CurrentHdTime {
      get { return currentHdTime_; }
      set {
        currentHdTime_ = value;
      }
    }

    /// <summary>Field number for the "license" field.</summary>
    public const int LicenseFieldNumber = 5;
    /// <summary>
    /// Null means the license is absent. Unlike the string setters, this setter accepts null, and
    /// the field is written whenever it is non-null, even if every field inside it holds its
    /// default.
    /// </summary>
    private global::selnoNix.V1.LicenseInformation license_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::selnoNix.V1.LicenseInformation License {
      get { return license_; }
      set {
        license_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as GetHdInformationResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(GetHdInformationResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string operator != compares contents ordinally, not references.
      if (Title != other.Title) return false;
      if (HdVersion != other.HdVersion) return false;
      if (ApiVersion != other.ApiVersion) return false;
      if (CurrentHdTime != other.CurrentHdTime) return false;
      // object.Equals deals with the both-null and one-null cases before calling
      // LicenseInformation.Equals, so an absent license equals only another absent license.
      if (!object.Equals(License, other.License)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // A field at its default contributes nothing to the XOR, which stays consistent with Equals
      // because such fields compare equal anyway.
      if (Title.Length != 0) hash ^= Title.GetHashCode();
      if (HdVersion.Length != 0) hash ^= HdVersion.GetHashCode();
      if (ApiVersion.Length != 0) hash ^= ApiVersion.GetHashCode();
      if (CurrentHdTime != 0L) hash ^= CurrentHdTime.GetHashCode();
      // Checks the backing field for null before the property's GetHashCode, which recurses into
      // the nested message's own hash.
      if (license_ != null) hash ^= License.GetHashCode();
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
      // Each field is written as a tag followed by its value. The tag is the field number shifted
      // left by three and ORed with the wire type, so 10 means field 1 with wire type 2, which is
      // length-delimited.
      if (Title.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Title);
      }
      if (HdVersion.Length != 0) {
        // 18 = (2 << 3) | 2, which is field 2 as a length-delimited string.
        output.WriteRawTag(18);
        output.WriteString(HdVersion);
      }
      if (ApiVersion.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ApiVersion);
      }
      if (CurrentHdTime != 0L) {
        // 32 = (4 << 3) | 0, which is field 4 as a varint. WriteInt64 sign-extends a negative
        // value to ten bytes.
        output.WriteRawTag(32);
        output.WriteInt64(CurrentHdTime);
      }
      if (license_ != null) {
        // 42 = (5 << 3) | 2. WriteMessage writes the nested message's size as a length prefix
        // before its bytes.
        output.WriteRawTag(42);
        output.WriteMessage(License);
      }
      // Unknown fields go last, after every known field, wherever they appeared in the original
      // input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Title.Length != 0) {
        // One tag byte, since every field number here is below 16, plus the string's length prefix
        // and UTF-8 bytes. For Title "abc" that is 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      if (HdVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HdVersion);
      }
      if (ApiVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ApiVersion);
      }
      if (CurrentHdTime != 0L) {
        // A varint carries seven bits per byte, so CurrentHdTime 300 costs 1 + 2 = 3 bytes, while
        // any negative value costs 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CurrentHdTime);
      }
      if (license_ != null) {
        // ComputeMessageSize counts the nested message's length prefix as well as its
        // CalculateSize result.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(License);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(GetHdInformationResponse other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field back to "" or 0; to
      // do that, assign the property directly.
      if (other.Title.Length != 0) {
        Title = other.Title;
      }
      if (other.HdVersion.Length != 0) {
        HdVersion = other.HdVersion;
      }
      if (other.ApiVersion.Length != 0) {
        ApiVersion = other.ApiVersion;
      }
      if (other.CurrentHdTime != 0L) {
        CurrentHdTime = other.CurrentHdTime;
      }
      // The nested license is merged field by field rather than replaced, and an empty one is
      // created first if this message has none.
      if (other.license_ != null) {
        if (license_ == null) {
          License = new global::selnoNix.V1.LicenseInformation();
        }
        License.MergeFrom(other.License);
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
      // When a scalar field appears more than once in the input, the last value read is kept.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // The position of the default label makes no difference in a C# switch. Any tag not
          // listed below, including a known field number with an unexpected wire type, is kept as
          // an unknown field.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1 with wire type 2, the same value that InternalWriteTo emits for
          // Title.
          case 10: {
            Title = input.ReadString();
            break;
          }
          case 18: {
            HdVersion = input.ReadString();
            break;
          }
          case 26: {
            ApiVersion = input.ReadString();
            break;
          }
          // Tag 32 is field 4 as a varint, read back into a signed 64-bit value.
          case 32: {
            CurrentHdTime = input.ReadInt64();
            break;
          }
          case 42: {
            // If field 5 appears more than once, later occurrences merge into the license built by
            // the first instead of replacing it.
            if (license_ == null) {
              License = new global::selnoNix.V1.LicenseInformation();
            }
            input.ReadMessage(License);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Nested message used as field 5 of GetHdInformationResponse, with one bool, four strings, two
  /// 32-bit and two 64-bit integer fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class LicenseInformation : pb::IMessage<LicenseInformation>, pb::IBufferMessage {
    private static readonly pb::MessageParser<LicenseInformation> _parser = new pb::MessageParser<LicenseInformation>(() => new LicenseInformation());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<LicenseInformation> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::selnoNix.V1.SelnoNixReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LicenseInformation() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LicenseInformation(LicenseInformation other) : this() {
      // Every field is a value type or an immutable string, so a plain copy gives an independent
      // message; only the unknown fields need cloning.
      valid_ = other.valid_;
      serialNumber_ = other.serialNumber_;
      hardwareId_ = other.hardwareId_;
      dongleType_ = other.dongleType_;
      customer_ = other.customer_;
      timeLimit_ = other.timeLimit_;
      demoTimeLimit_ = other.demoTimeLimit_;
      requiredEupDate_ = other.requiredEupDate_;
      eupDate_ = other.eupDate_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LicenseInformation Clone() {
      return new LicenseInformation(this);
    }
    #endregion

    /// <summary>Field number for the "valid" field.</summary>
    public const int ValidFieldNumber = 1;
    /// <summary>
    /// False is the default and is never written, so a false value and an absent field look the
    /// same after parsing.
    /// </summary>
    private bool valid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Valid {
      get { return valid_; }
      set {
        valid_ = value;
      }
    }

    /// <summary>Field number for the "serial_number" field.</summary>
    public const int SerialNumberFieldNumber = 2;
    private string serialNumber_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hardware_id" field.</summary>
    public const int HardwareIdFieldNumber = 3;
    private string hardwareId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string HardwareId {
      get { return hardwareId_; }
      set {
        hardwareId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "dongle_type" field.</summary>
    public const int DongleTypeFieldNumber = 4;
    private string dongleType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DongleType {
      get { return dongleType_; }
      set {
        dongleType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "customer" field.</summary>
    public const int CustomerFieldNumber = 5;
    private string customer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Customer {
      get { return customer_; }
      set {
        customer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "time_limit" field.</summary>
    public const int TimeLimitFieldNumber = 6;
    /// <summary>
    /// Signed 32-bit value; zero is the default and is omitted on write.
    /// </summary>
    private int timeLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int TimeLimit {
      get { return timeLimit_; }
      set {
        timeLimit_ = value;
      }
    }

    /// <summary>Field number for the "demo_time_limit" field.</summary>
    public const int DemoTimeLimitFieldNumber = 7;
    private int demoTimeLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int DemoTimeLimit {
      get { return demoTimeLimit_; }
      set {
        demoTimeLimit_ = value;
      }
    }

    /// <summary>Field number for the "required_eup_date" field.</summary>
    public const int RequiredEupDateFieldNumber = 8;
    /// <summary>
    /// Signed 64-bit value; zero is the default and is omitted on write.
    /// </summary>
    private long requiredEupDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long RequiredEupDate {
      get { return requiredEupDate_; }
      set {
        requiredEupDate_ = value;
      }
    }

    /// <summary>Field number for the "eup_date" field.</summary>
    public const int EupDateFieldNumber = 9;
    private long eupDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long EupDate {
      get { return eupDate_; }
      set {
        eupDate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as LicenseInformation);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(LicenseInformation other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every declared field in field-number order and returns at the first difference
      // before checking the unknown fields.
      if (Valid != other.Valid) return false;
      if (SerialNumber != other.SerialNumber) return false;
      if (HardwareId != other.HardwareId) return false;
      if (DongleType != other.DongleType) return false;
      if (Customer != other.Customer) return false;
      if (TimeLimit != other.TimeLimit) return false;
      if (DemoTimeLimit != other.DemoTimeLimit) return false;
      if (RequiredEupDate != other.RequiredEupDate) return false;
      if (EupDate != other.EupDate) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Each field contributes only when non-default, so an all-default instance with no unknown
      // fields hashes to 1.
      if (Valid != false) hash ^= Valid.GetHashCode();
      if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
      if (HardwareId.Length != 0) hash ^= HardwareId.GetHashCode();
      if (DongleType.Length != 0) hash ^= DongleType.GetHashCode();
      if (Customer.Length != 0) hash ^= Customer.GetHashCode();
      if (TimeLimit != 0) hash ^= TimeLimit.GetHashCode();
      if (DemoTimeLimit != 0) hash ^= DemoTimeLimit.GetHashCode();
      if (RequiredEupDate != 0L) hash ^= RequiredEupDate.GetHashCode();
      if (EupDate != 0L) hash ^= EupDate.GetHashCode();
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
      if (Valid != false) {
        // 8 = (1 << 3) | 0, which is field 1 as a varint. Only true is ever written, as the single
        // byte 1.
        output.WriteRawTag(8);
        output.WriteBool(Valid);
      }
      if (SerialNumber.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(SerialNumber);
      }
      if (HardwareId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(HardwareId);
      }
      if (DongleType.Length != 0) {
        // 34 = (4 << 3) | 2. The 42 below is field 5 with the same wire type; tags are scoped per
        // message, so the same 42 means the license in GetHdInformationResponse.
        output.WriteRawTag(34);
        output.WriteString(DongleType);
      }
      if (Customer.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Customer);
      }
      if (TimeLimit != 0) {
        // 48 = (6 << 3) | 0. WriteInt32 sign-extends negatives, so a negative TimeLimit takes ten
        // bytes rather than four.
        output.WriteRawTag(48);
        output.WriteInt32(TimeLimit);
      }
      if (DemoTimeLimit != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(DemoTimeLimit);
      }
      if (RequiredEupDate != 0L) {
        // 64 and 72 below are fields 8 and 9, both written as varints.
        output.WriteRawTag(64);
        output.WriteInt64(RequiredEupDate);
      }
      if (EupDate != 0L) {
        output.WriteRawTag(72);
        output.WriteInt64(EupDate);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Valid != false) {
        // One tag byte plus one byte for the bool varint, so a true Valid adds exactly 2.
        size += 1 + 1;
      }
      if (SerialNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
      }
      if (HardwareId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HardwareId);
      }
      if (DongleType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DongleType);
      }
      if (Customer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Customer);
      }
      if (TimeLimit != 0) {
        // ComputeInt32Size returns 10 for any negative value, matching WriteInt32. A TimeLimit of
        // 100 costs 1 + 1 = 2 bytes, and 200 costs 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeLimit);
      }
      if (DemoTimeLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DemoTimeLimit);
      }
      if (RequiredEupDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RequiredEupDate);
      }
      if (EupDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EupDate);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(LicenseInformation other) {
      if (other == null) {
        return;
      }
      // Because false is the default, a merge never clears Valid; once true here, it stays true
      // whatever other holds.
      if (other.Valid != false) {
        Valid = other.Valid;
      }
      if (other.SerialNumber.Length != 0) {
        SerialNumber = other.SerialNumber;
      }
      if (other.HardwareId.Length != 0) {
        HardwareId = other.HardwareId;
      }
      if (other.DongleType.Length != 0) {
        DongleType = other.DongleType;
      }
      if (other.Customer.Length != 0) {
        Customer = other.Customer;
      }
      // In the same way, a zero TimeLimit or DemoTimeLimit in other leaves this message's value
      // unchanged.
      if (other.TimeLimit != 0) {
        TimeLimit = other.TimeLimit;
      }
      if (other.DemoTimeLimit != 0) {
        DemoTimeLimit = other.DemoTimeLimit;
      }
      if (other.RequiredEupDate != 0L) {
        RequiredEupDate = other.RequiredEupDate;
      }
      if (other.EupDate != 0L) {
        EupDate = other.EupDate;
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
      // Fields may arrive in any order, and each case overwrites its property, so the last
      // occurrence of a field wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // ReadBool treats any nonzero varint as true.
          case 8: {
            Valid = input.ReadBool();
            break;
          }
          case 18: {
            SerialNumber = input.ReadString();
            break;
          }
          case 26: {
            HardwareId = input.ReadString();
            break;
          }
          case 34: {
            DongleType = input.ReadString();
            break;
          }
          case 42: {
            Customer = input.ReadString();
            break;
          }
          // Tags 48 and 56 read varints back into 32-bit ints, and the ten-byte form of a negative
          // value is truncated back to the original number.
          case 48: {
            TimeLimit = input.ReadInt32();
            break;
          }
          case 56: {
            DemoTimeLimit = input.ReadInt32();
            break;
          }
          case 64: {
            RequiredEupDate = input.ReadInt64();
            break;
          }
          // Tag 72 is field 9, the last declared field; any other tag in the input falls to the
          // default branch.
          case 72: {
            EupDate = input.ReadInt64();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
