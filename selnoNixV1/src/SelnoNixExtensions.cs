using Google.Protobuf;
using Google.Protobuf.Reflection;

// ReSharper disable once CheckNamespace
namespace selnoNix.V1;

/// <summary>
/// Proto file option definitions
/// </summary>
public static class SelnoNixExtensions
{
    /// <summary>
    /// qualelia DRALEBEX version that the proto file is generated for
    /// </summary>
    public static readonly Extension<FileOptions, string> ProtoVersion =
        new Extension<FileOptions, string>(50000, FieldCodec.ForString(400002, ""));
}
