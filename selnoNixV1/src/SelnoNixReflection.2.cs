#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace selnoNix.V1 {

  /// <summary>Holder for reflection information generated from Protos/QualeliaHD-API.proto</summary>
  public static partial class SelnoNixReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/QualeliaHD-API.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field set by the static constructor. The runtime finishes that constructor
      // before this getter first runs, so a caller never reads the field before it is assigned. If
      // construction threw, every access here raises TypeInitializationException instead of
      // returning null, and a type initializer is not retried, so that failure lasts for the life
      // of the process. The returned object is shared by every caller, so anything that walks
      // message or enum descriptors from here sees the same instances.
      get { return descriptor; }
    }
    /// <summary>
    /// Written once, by the static constructor, and read by Descriptor. A second assignment would
    /// leave message and enum descriptors already handed out tied to a different FileDescriptor
    /// instance than later ones, so reference comparisons between them would no longer match.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this static constructor at most once, thread-safely, before the first
    /// access to any static member. Concurrent first readers of Descriptor wait until it completes
    /// and then share its result. The order inside matters: the bytes must be decoded before
    /// FromGeneratedCode parses them, and the dependency descriptor, enum types, extension and
    /// message table must all exist at that call. An exception here leaves the class unusable,
    /// whether it comes from malformed base64 or from descriptor bytes that disagree with the C#
    /// types.
    /// </summary>
    static SelnoNixReflection() {
      // String.Concat joins the chunks into one base64 text before decoding, so only the joined
      // whole must be valid base64; the chunk boundaries carry no meaning.
      // Convert.FromBase64String throws FormatException on invalid characters or bad padding. The
      // decoded bytes are the serialized FileDescriptorProto that FromGeneratedCode parses.
      // Changing any character changes what is described, so the text must stay consistent with
      // the type table passed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg9pYmFIRC1BUEkucHJvdG8SC2liYWhkYXBpLnYxGiBnb29nbGUvcHJvdG9i",
            "dWYvZGVzY3JpcHRvci5wcm90byI3ChJHZXRIZFN0b3Jlc1JlcXVlc3QSIQoZ",
            "aW5jbHVkZV9kaWFnbm9zdGljX3N0b3JlcxgBIAEoCCI+ChNHZXRIZFN0b3Jl",
            "c1Jlc3BvbnNlEicKCWhkX3N0b3JlcxgBIAMoCzIULmliYWhkYXBpLnYxLkhk",
            "U3RvcmUihQEKB0hkU3RvcmUSFQoNaGRfc3RvcmVfbmFtZRgBIAEoCRIvCg1o",
            "ZF9zdG9yZV90eXBlGAIgASgOMhguaWJhaGRhcGkudjEuSGRTdG9yZVR5cGUS",
            "DwoHZW5hYmxlZBgDIAEoCBIOCgZhY3RpdmUYBCABKAgSEQoJaXNfYmFja3Vw",
            "GAUgASgIIm8KF0dldEhkU3RvcmVTY2hlbWFSZXF1ZXN0EhUKDWhkX3N0b3Jl",
            "X25hbWUYASABKAkSKAoHc29ydF9ieRgCIAEoDjIXLmliYWhkYXBpLnYxLlNv",
            "cnRCeVR5cGUSEwoLaW5mb19maWVsZHMYAyABKAgiSQoYR2V0SGRTdG9yZVNj",
            "aGVtYVJlc3BvbnNlEi0KCnJvb3RfZ3JvdXAYASABKAsyGS5pYmFoZGFwaS52",
            "MS5DaGFubmVsR3JvdXAi2wEKDENoYW5uZWxHcm91cBIMCgRuYW1lGAEgASgJ",
            "EioKCmdyb3VwX3R5cGUYAiABKA4yFi5pYmFoZGFwaS52MS5Hcm91cFR5cGUS",
            "MAoIY2hhbm5lbHMYAyADKAsyHi5pYmFoZGFwaS52MS5DaGFubmVsRGVmaW5p",
            "dGlvbhIsCgZldmVudHMYBCADKAsyHC5pYmFoZGFwaS52MS5FdmVudERlZmlu",
            "aXRpb24SMQoOY2hhbm5lbF9ncm91cHMYBSADKAsyGS5pYmFoZGFwaS52MS5D",
            "aGFubmVsR3JvdXAi0AEKEUNoYW5uZWxEZWZpbml0aW9uEhIKCmNoYW5uZWxf",
            "aWQYASABKAkSDAoEbmFtZRgCIAEoCRIOCgZhY3RpdmUYAyABKAgSKAoJZGF0",
            "YV90eXBlGAQgASgOMhUuaWJhaGRhcGkudjEuRGF0YVR5cGUSDAoEdW5pdBgF",
            "IAEoCRIRCgljb21tZW50XzEYBiABKAkSEQoJY29tbWVudF8yGAcgASgJEisK",
            "C2luZm9fZmllbGRzGAggAygLMhYuaWJhaGRhcGkudjEuSW5mb0ZpZWxkIr0C",
            "Cg9FdmVudERlZmluaXRpb24SEgoKY2hhbm5lbF9pZBgBIAEoCRIMCgRuYW1l",
            "GAIgASgJEg4KBmFjdGl2ZRgDIAEoCBIqCgpldmVudF90eXBlGAQgASgOMhYu",
            "aWJhaGRhcGkudjEuRXZlbnRUeXBlEhEKCWNvbW1lbnRfMRgFIAEoCRIRCglj",
            "b21tZW50XzIYBiABKAkSEAoIcHJpb3JpdHkYByABKAkSNAoObnVtZXJpY19m",
            "aWVsZHMYCCADKAsyHC5pYmFoZGFwaS52MS5GaWVsZERlZmluaXRpb24SMQoL",
            "dGV4dF9maWVsZHMYCSADKAsyHC5pYmFoZGFwaS52MS5GaWVsZERlZmluaXRp",
            "b24SKwoLaW5mb19maWVsZHMYCiADKAsyFi5pYmFoZGFwaS52MS5JbmZvRmll",
            "bGQiKAoJSW5mb0ZpZWxkEgsKA2tleRgBIAEoCRIOCgZ2YWx1ZXMYAiADKAki",
            "HwoPRmllbGREZWZpbml0aW9uEgwKBG5hbWUYASABKAki6AEKE0dldEV2ZW50",
            "RGF0YVJlcXVlc3QSFwoPdGltZV9yYW5nZV9mcm9tGAEgASgDEhUKDXRpbWVf",
            "cmFuZ2VfdG8YAiABKAMSGQoRbGltaXRfcGVyX2NoYW5uZWwYAyABKAMSKgoI",
            "b3JkZXJfYnkYBCABKA4yGC5pYmFoZGFwaS52MS5PcmRlckJ5VHlwZRITCgtj",
            "aGFubmVsX2lkcxgFIAMoCRIYChBhY2tub3dsZWRnZW1lbnRzGAYgASgIEhYK",
            "Dm51bWVyaWNfZmllbGRzGAcgAygJEhMKC3RleHRfZmllbGRzGAggAygJIjoK",
            "FEdldEV2ZW50RGF0YVJlc3BvbnNlEiIKBmV2ZW50cxgBIAMoCzISLmliYWhk",
            "YXBpLnYxLkV2ZW50IqMCCgVFdmVudBISCgpjaGFubmVsX2lkGAEgASgJEhEK",
            "CXRpbWVzdGFtcBgCIAEoAxIQCghkdXJhdGlvbhgDIAEoAxIPCgdtZXNzYWdl",
            "GAQgASgJEi4KB3RyaWdnZXIYBSABKA4yHS5pYmFoZGFwaS52MS5FdmVudFRy",
            "aWdnZXJUeXBlEkAKFWV2ZW50X2Fja25vd2xlZGdlbWVudBgGIAEoCzIhLmli",
            "YWhkYXBpLnYxLkV2ZW50QWNrbm93bGVkZ2VtZW50EjEKDm51bWVyaWNfZmll",
            "bGRzGAcgAygLMhkuaWJhaGRhcGkudjEuTnVtZXJpY0ZpZWxkEisKC3RleHRf",
            "ZmllbGRzGAggAygLMhYuaWJhaGRhcGkudjEuVGV4dEZpZWxkIukBChRFdmVu",
            "dEFja25vd2xlZGdlbWVudBIqCgxhY2tub3dsZWRnZWQYASABKA4yFC5pYmFo",
            "ZGFwaS52MS5BY2tUeXBlEhsKE2Fja25vd2xlZGdlX2NvbW1lbnQYAiABKAkS",
            "HQoVYWNrbm93bGVkZ2VfdGltZXN0YW1wGAMgASgDEhsKE2Fja25vd2xlZGdl",
            "X29zX3VzZXIYBCABKAkSJQodYWNrbm93bGVkZ2VfaWJhX2hkc2VydmVyX3Vz",
            "ZXIYBSABKAkSJQodYWNrbm93bGVkZ2VfaWJhX3BkYV91c2VyX3VzZXIYBiAB",
            "KAkiKwoMTnVtZXJpY0ZpZWxkEgwKBG5hbWUYASABKAkSDQoFdmFsdWUYAiAB",
            "KAEiKAoJVGV4dEZpZWxkEgwKBG5hbWUYASABKAkSDQoFdmFsdWUYAiABKAki",
            "sQEKGEdldFJhd0NoYW5uZWxEYXRhUmVxdWVzdBIXCg90aW1lX3JhbmdlX2Zy",
            "b20YASABKAMSFQoNdGltZV9yYW5nZV90bxgCIAEoAxITCgtjaGFubmVsX2lk",
            "cxgDIAMoCRIkChxtYXhfc2FtcGxlX2NvdW50X3Blcl9tZXNzYWdlGAQgASgD",
            "EioKImFkZF9leHRyYV9zYW1wbGVfb3V0X29mX3RpbWVfcmFuZ2UYBSABKAgi",
            "kwIKGUdldFJhd0NoYW5uZWxEYXRhUmVzcG9uc2USEgoKY2hhbm5lbF9pZBgB",
            "IAEoCRIXCg9zdGFydF90aW1lc3RhbXAYAyABKAMSDAoEc3RlcBgEIAEoAxIo",
            "CglkYXRhX3R5cGUYBSABKA4yFS5pYmFoZGFwaS52MS5EYXRhVHlwZRIUCgxm",
            "bG9hdF92YWx1ZXMYBiADKAISFQoNZG91YmxlX3ZhbHVlcxgHIAMoARIwCg1z",
            "dHJpbmdfdmFsdWVzGAggASgLMhkuaWJhaGRhcGkudjEuU3RyaW5nVmFsdWVz",
            "EjIKDmRpZ2l0YWxfdmFsdWVzGAkgASgLMhouaWJhaGRhcGkudjEuRGlnaXRh",
            "bFZhbHVlcyK+AgofR2V0QWdncmVnYXRlZENoYW5uZWxEYXRhUmVxdWVzdBIX",
            "Cg90aW1lX3JhbmdlX2Zyb20YASABKAMSFQoNdGltZV9yYW5nZV90bxgCIAEo",
            "AxITCgtjaGFubmVsX2lkcxgDIAMoCRIUCgxzYW1wbGVfY291bnQYBCABKAMS",
            "FwoPbWluX2FnZ3JlZ2F0aW9uGAUgASgIEhcKD21heF9hZ2dyZWdhdGlvbhgG",
            "IAEoCBIXCg9hdmdfYWdncmVnYXRpb24YByABKAgSSQoaYWdncmVnYXRpb25f",
            "YWxnb3JpdGhtX3R5cGUYCCABKA4yJS5pYmFoZGFwaS52MS5BZ2dyZWdhdGlv",
            "bkFsZ29yaXRobVR5cGUSKgoiYWRkX2V4dHJhX3NhbXBsZV9vdXRfb2ZfdGlt",
            "ZV9yYW5nZRgJIAEoCCJzCiBHZXRBZ2dyZWdhdGVkQ2hhbm5lbERhdGFSZXNw",
            "b25zZRISCgp0aW1lc3RhbXBzGAEgAygDEjsKE2FnZ3JlZ2F0ZWRfY2hhbm5l",
            "bHMYAiADKAsyHi5pYmFoZGFwaS52MS5BZ2dyZWdhdGVkQ2hhbm5lbCKZAgoR",
            "QWdncmVnYXRlZENoYW5uZWwSEgoKY2hhbm5lbF9pZBgBIAEoCRIoCglkYXRh",
            "X3R5cGUYAiABKA4yFS5pYmFoZGFwaS52MS5EYXRhVHlwZRIuCgxmbG9hdF92",
            "YWx1ZXMYAyABKAsyGC5pYmFoZGFwaS52MS5GbG9hdFZhbHVlcxIwCg1kb3Vi",
            "bGVfdmFsdWVzGAQgASgLMhkuaWJhaGRhcGkudjEuRG91YmxlVmFsdWVzEjAK",
            "DXN0cmluZ192YWx1ZXMYBSABKAsyGS5pYmFoZGFwaS52MS5TdHJpbmdWYWx1",
            "ZXMSMgoOZGlnaXRhbF92YWx1ZXMYBiABKAsyGi5pYmFoZGFwaS52MS5EaWdp",
            "dGFsVmFsdWVzImkKIkdldExhc3RSZWNvcmRlZENoYW5uZWxWYWx1ZVJlcXVl",
            "c3QSFwoPdGltZV9yYW5nZV9mcm9tGAEgASgDEhUKDXRpbWVfcmFuZ2VfdG8Y",
            "AiABKAMSEwoLY2hhbm5lbF9pZHMYAyADKAkiWAojR2V0TGFzdFJlY29yZGVk",
            "Q2hhbm5lbFZhbHVlUmVzcG9uc2USMQoOY2hhbm5lbF92YWx1ZXMYASADKAsy",
            "GS5pYmFoZGFwaS52MS5DaGFubmVsVmFsdWUitwEKDENoYW5uZWxWYWx1ZRIS",
            "CgpjaGFubmVsX2lkGAEgASgJEhEKCXRpbWVzdGFtcBgCIAEoAxIoCglkYXRh",
            "X3R5cGUYAyABKA4yFS5pYmFoZGFwaS52MS5EYXRhVHlwZRITCgtmbG9hdF92",
            "YWx1ZRgEIAEoAhIUCgxkb3VibGVfdmFsdWUYBSABKAESFAoMc3RyaW5nX3Zh",
            "bHVlGAYgASgJEhUKDWRpZ2l0YWxfdmFsdWUYByABKAIiqwEKHUdldExhc3RF",
            "dmVudE9jY3VycmVuY2VSZXF1ZXN0EhcKD3RpbWVfcmFuZ2VfZnJvbRgBIAEo",
            "AxIVCg10aW1lX3JhbmdlX3RvGAIgASgDEhMKC2NoYW5uZWxfaWRzGAMgAygJ",
            "EhgKEGFja25vd2xlZGdlbWVudHMYBCABKAgSFgoObnVtZXJpY19maWVsZHMY",
            "BSADKAkSEwoLdGV4dF9maWVsZHMYBiADKAkiRAoeR2V0TGFzdEV2ZW50T2Nj",
            "dXJyZW5jZVJlc3BvbnNlEiIKBmV2ZW50cxgBIAMoCzISLmliYWhkYXBpLnYx",
            "LkV2ZW50IkkKC0Zsb2F0VmFsdWVzEhIKCm1pbl92YWx1ZXMYASADKAISEgoK",
            "bWF4X3ZhbHVlcxgCIAMoAhISCgphdmdfdmFsdWVzGAMgAygCIkoKDERvdWJs",
            "ZVZhbHVlcxISCgptaW5fdmFsdWVzGAEgAygBEhIKCm1heF92YWx1ZXMYAiAD",
            "KAESEgoKYXZnX3ZhbHVlcxgDIAMoASIxCg1EaWdpdGFsVmFsdWVzEhEKCXRp",
            "bWVzdGFtcBgBIAMoAxINCgV2YWx1ZRgCIAMoAiIwCgxTdHJpbmdWYWx1ZXMS",
            "EQoJdGltZXN0YW1wGAEgAygDEg0KBXZhbHVlGAIgAygJKl0KC0hkU3RvcmVU",
            "eXBlEh0KGUhEX1NUT1JFX1RZUEVfVU5TUEVDSUZJRUQQABIWChJIRF9TVE9S",
            "RV9UWVBFX1RJTUUQARIXChNIRF9TVE9SRV9UWVBFX0VWRU5UEAIqVAoKU29y",
            "dEJ5VHlwZRIXChNTT1JUX0JZX1VOU1BFQ0lGSUVEEAASEgoOU09SVF9CWV9N",
            "T0RVTEUQARIZChVTT1JUX0JZX0xPR0lDQUxfR1JPVVAQAiqsBAoJR3JvdXBU",
            "eXBlEhoKFkdST1VQX1RZUEVfVU5TUEVDSUZJRUQQABIbChdHUk9VUF9UWVBF",
            "X0hEU1RPUkVfVElNRRABEhwKGEdST1VQX1RZUEVfSERTVE9SRV9FVkVOVBAC",
            "EhkKFUdST1VQX1RZUEVfRElBR05PU1RJQxAEEhoKFkdST1VQX1RZUEVfQU5O",
            "T1RBVElPTlMQChIZChVHUk9VUF9UWVBFX0FOTk9UQVRJT04QCxIVChFHUk9V",
            "UF9UWVBFX01PRFVMRRAMEhcKE0dST1VQX1RZUEVfVkVDVE9SMkQQDRIVChFH",
            "Uk9VUF9UWVBFX0ZPTERFUhAOEhcKE0dST1VQX1RZUEVfTE9DQVRJT04QDxIZ",
            "ChVHUk9VUF9UWVBFX0VWRU5URkxPQVQQEBIYChRHUk9VUF9UWVBFX0VWRU5U",
            "VEVYVBAREhQKEEdST1VQX1RZUEVfR1JPVVAQEhIVChFHUk9VUF9UWVBFX0JB",
            "Q0tVUBATEhoKFkdST1VQX1RZUEVfQkFDS1VQU1RBUlQQFhIZChVHUk9VUF9U",
            "WVBFX0JBQ0tVUFNUT1AQFxIWChJHUk9VUF9UWVBFX0RBVEZJTEUQGBIZChVH",
            "Uk9VUF9UWVBFX0lORk9IRUFERVIQGRIYChRHUk9VUF9UWVBFX0lORk9GSUVM",
            "RBAaEhcKE0dST1VQX1RZUEVfQVNURVJJU0sQGxIXChNHUk9VUF9UWVBFX0RJ",
            "U0FCTEVEEBwqYAoJRXZlbnRUeXBlEhoKFkVWRU5UX1RZUEVfVU5TUEVDSUZJ",
            "RUQQABIcChhFVkVOVF9UWVBFX0dFTkVSQUxfRVZFTlQQARIZChVFVkVOVF9U",
            "WVBFX0FOTk9UQVRJT04QAipnCgtPcmRlckJ5VHlwZRIdChlPUkRFUl9CWV9U",
            "WVBFX1VOU1BFQ0lGSUVEEAASHAoYT1JERVJfQllfVFlQRV9ERVNDRU5ESU5H",
            "EAESGwoXT1JERVJfQllfVFlQRV9BU0NFTkRJTkcQAip4ChBFdmVudFRyaWdn",
            "ZXJUeXBlEiIKHkVWRU5UX1RSSUdHRVJfVFlQRV9VTlNQRUNJRklFRBAAEh8K",
            "G0VWRU5UX1RSSUdHRVJfVFlQRV9JTkNPTUlORxABEh8KG0VWRU5UX1RSSUdH",
            "RVJfVFlQRV9PVVRHT0lORxACKnMKB0Fja1R5cGUSGAoUQUNLX1RZUEVfVU5T",
            "UEVDSUZJRUQQABIZChVBQ0tfVFlQRV9BQ0tOT1dMRURHRUQQARIdChlBQ0tf",
            "VFlQRV9OT1RfQUNLTk9XTEVER0VEEAISFAoQQUNLX1RZUEVfUEVORElORxAD",
            "Kp0BChhBZ2dyZWdhdGlvbkFsZ29yaXRobVR5cGUSHgoaQUdHUl9BTEdPX1RZ",
            "UEVfVU5TUEVDSUZJRUQQABIrCidBR0dSX0FMR09fVFlQRV9NSU5fTUFYX0FW",
            "R19ET1dOU0FNUExJTkcQARI0CjBBR0dSX0FMR09fVFlQRV9MSU5FQVJfSU5U",
            "RVJQT0xBVElPTl9ET1dOU0FNUExJTkcQAiqZAQoIRGF0YVR5cGUSGQoVREFU",
            "QV9UWVBFX1VOU1BFQ0lGSUVEEAASGgoWREFUQV9UWVBFX0ZMT0FUX1ZBTFVF",
            "UxABEhsKF0RBVEFfVFlQRV9ET1VCTEVfVkFMVUVTEAISGwoXREFUQV9UWVBF",
            "X1NUUklOR19WQUxVRVMQAxIcChhEQVRBX1RZUEVfRElHSVRBTF9WQUxVRVMQ",
            "BDLrBQoMSGRBcGlTZXJ2aWNlElAKC0dldEhkU3RvcmVzEh8uaWJhaGRhcGku",
            "djEuR2V0SGRTdG9yZXNSZXF1ZXN0GiAuaWJhaGRhcGkudjEuR2V0SGRTdG9y",
            "ZXNSZXNwb25zZRJfChBHZXRIZFN0b3JlU2NoZW1hEiQuaWJhaGRhcGkudjEu",
            "R2V0SGRTdG9yZVNjaGVtYVJlcXVlc3QaJS5pYmFoZGFwaS52MS5HZXRIZFN0",
            "b3JlU2NoZW1hUmVzcG9uc2USZAoRR2V0UmF3Q2hhbm5lbERhdGESJS5pYmFo",
            "ZGFwaS52MS5HZXRSYXdDaGFubmVsRGF0YVJlcXVlc3QaJi5pYmFoZGFwaS52",
            "MS5HZXRSYXdDaGFubmVsRGF0YVJlc3BvbnNlMAESdwoYR2V0QWdncmVnYXRl",
            "ZENoYW5uZWxEYXRhEiwuaWJhaGRhcGkudjEuR2V0QWdncmVnYXRlZENoYW5u",
            "ZWxEYXRhUmVxdWVzdBotLmliYWhkYXBpLnYxLkdldEFnZ3JlZ2F0ZWRDaGFu",
            "bmVsRGF0YVJlc3BvbnNlElMKDEdldEV2ZW50RGF0YRIgLmliYWhkYXBpLnYx",
            "LkdldEV2ZW50RGF0YVJlcXVlc3QaIS5pYmFoZGFwaS52MS5HZXRFdmVudERh",
            "dGFSZXNwb25zZRKAAQobR2V0TGFzdFJlY29yZGVkQ2hhbm5lbFZhbHVlEi8u",
            "aWJhaGRhcGkudjEuR2V0TGFzdFJlY29yZGVkQ2hhbm5lbFZhbHVlUmVxdWVz",
            "dBowLmliYWhkYXBpLnYxLkdldExhc3RSZWNvcmRlZENoYW5uZWxWYWx1ZVJl",
            "c3BvbnNlEnEKFkdldExhc3RFdmVudE9jY3VycmVuY2USKi5pYmFoZGFwaS52",
            "MS5HZXRMYXN0RXZlbnRPY2N1cnJlbmNlUmVxdWVzdBorLmliYWhkYXBpLnYx",
            "LkdldExhc3RFdmVudE9jY3VycmVuY2VSZXNwb25zZTo1Cg1wcm90b192ZXJz",
            "aW9uEhwuZ29vZ2xlLnByb3RvYnVmLkZpbGVPcHRpb25zGNCGAyABKAlCF6oC",
            "C2liYUhkQXBpLlYxgrUYBTEuMS4wYgZwcm90bzM="));
      // Parses the bytes and links them to CLR types in three parts. The dependency array supplies
      // descriptor.proto's own descriptor so imported definitions resolve. The outer type info
      // lists the nine enum CLR types and the single ProtoVersion extension. The inner array holds
      // thirty message entries, matched by index to the messages in the bytes. Within an entry,
      // property names pair with fields by position: for HdStore, HdStoreName goes with the first
      // field and IsBackup with the fifth. Every entry passes null for oneof names, nested enums,
      // extensions and nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.Reflection.DescriptorReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::selnoNix.V1.HdStoreType), typeof(global::selnoNix.V1.SortByType), typeof(global::selnoNix.V1.GroupType), typeof(global::selnoNix.V1.EventType), typeof(global::selnoNix.V1.OrderByType), typeof(global::selnoNix.V1.EventTriggerType), typeof(global::selnoNix.V1.AckType), typeof(global::selnoNix.V1.AggregationAlgorithmType), typeof(global::selnoNix.V1.DataType), }, new pb::Extension[] { global::selnoNix.V1.SelnoNixExtensions.ProtoVersion },
          new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetHdStoresRequest), global::selnoNix.V1.GetHdStoresRequest.Parser, new[]{ "IncludeDiagnosticStores" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetHdStoresResponse), global::selnoNix.V1.GetHdStoresResponse.Parser, new[]{ "HdStores" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.HdStore), global::selnoNix.V1.HdStore.Parser, new[]{ "HdStoreName", "HdStoreType", "Enabled", "Active", "IsBackup" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetHdStoreSchemaRequest), global::selnoNix.V1.GetHdStoreSchemaRequest.Parser, new[]{ "HdStoreName", "SortBy", "InfoFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetHdStoreSchemaResponse), global::selnoNix.V1.GetHdStoreSchemaResponse.Parser, new[]{ "RootGroup" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.ChannelGroup), global::selnoNix.V1.ChannelGroup.Parser, new[]{ "Name", "GroupType", "Channels", "Events", "ChannelGroups" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.ChannelDefinition), global::selnoNix.V1.ChannelDefinition.Parser, new[]{ "ChannelId", "Name", "Active", "DataType", "Unit", "Comment1", "Comment2", "InfoFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.EventDefinition), global::selnoNix.V1.EventDefinition.Parser, new[]{ "ChannelId", "Name", "Active", "EventType", "Comment1", "Comment2", "Priority", "NumericFields", "TextFields", "InfoFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.InfoField), global::selnoNix.V1.InfoField.Parser, new[]{ "Key", "Values" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.FieldDefinition), global::selnoNix.V1.FieldDefinition.Parser, new[]{ "Name" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetEventDataRequest), global::selnoNix.V1.GetEventDataRequest.Parser, new[]{ "TimeRangeFrom", "TimeRangeTo", "LimitPerChannel", "OrderBy", "ChannelIds", "Acknowledgements", "NumericFields", "TextFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetEventDataResponse), global::selnoNix.V1.GetEventDataResponse.Parser, new[]{ "Events" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.Event), global::selnoNix.V1.Event.Parser, new[]{ "ChannelId", "Timestamp", "Duration", "Message", "Trigger", "EventAcknowledgement", "NumericFields", "TextFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.EventAcknowledgement), global::selnoNix.V1.EventAcknowledgement.Parser, new[]{ "Acknowledged", "AcknowledgeComment", "AcknowledgeTimestamp", "AcknowledgeOsUser", "AcknowledgeQualeliaHdserverUser", "AcknowledgeQualeliaPdaUserUser" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.NumericField), global::selnoNix.V1.NumericField.Parser, new[]{ "Name", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.TextField), global::selnoNix.V1.TextField.Parser, new[]{ "Name", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetRawChannelDataRequest), global::selnoNix.V1.GetRawChannelDataRequest.Parser, new[]{ "TimeRangeFrom", "TimeRangeTo", "ChannelIds", "MaxSampleCountPerMessage", "AddExtraSampleOutOfTimeRange" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetRawChannelDataResponse), global::selnoNix.V1.GetRawChannelDataResponse.Parser, new[]{ "ChannelId", "StartTimestamp", "Step", "DataType", "FloatValues", "DoubleValues", "StringValues", "DigitalValues" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetAggregatedChannelDataRequest), global::selnoNix.V1.GetAggregatedChannelDataRequest.Parser, new[]{ "TimeRangeFrom", "TimeRangeTo", "ChannelIds", "SampleCount", "MinAggregation", "MaxAggregation", "AvgAggregation", "AggregationAlgorithmType", "AddExtraSampleOutOfTimeRange" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetAggregatedChannelDataResponse), global::selnoNix.V1.GetAggregatedChannelDataResponse.Parser, new[]{ "Timestamps", "AggregatedChannels" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.AggregatedChannel), global::selnoNix.V1.AggregatedChannel.Parser, new[]{ "ChannelId", "DataType", "FloatValues", "DoubleValues", "StringValues", "DigitalValues" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetLastRecordedChannelValueRequest), global::selnoNix.V1.GetLastRecordedChannelValueRequest.Parser, new[]{ "TimeRangeFrom", "TimeRangeTo", "ChannelIds" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetLastRecordedChannelValueResponse), global::selnoNix.V1.GetLastRecordedChannelValueResponse.Parser, new[]{ "ChannelValues" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.ChannelValue), global::selnoNix.V1.ChannelValue.Parser, new[]{ "ChannelId", "Timestamp", "DataType", "FloatValue", "DoubleValue", "StringValue", "DigitalValue" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetLastEventOccurrenceRequest), global::selnoNix.V1.GetLastEventOccurrenceRequest.Parser, new[]{ "TimeRangeFrom", "TimeRangeTo", "ChannelIds", "Acknowledgements", "NumericFields", "TextFields" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.GetLastEventOccurrenceResponse), global::selnoNix.V1.GetLastEventOccurrenceResponse.Parser, new[]{ "Events" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.FloatValues), global::selnoNix.V1.FloatValues.Parser, new[]{ "MinValues", "MaxValues", "AvgValues" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.DoubleValues), global::selnoNix.V1.DoubleValues.Parser, new[]{ "MinValues", "MaxValues", "AvgValues" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.DigitalValues), global::selnoNix.V1.DigitalValues.Parser, new[]{ "Timestamp", "Value" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::selnoNix.V1.StringValues), global::selnoNix.V1.StringValues.Parser, new[]{ "Timestamp", "Value" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
