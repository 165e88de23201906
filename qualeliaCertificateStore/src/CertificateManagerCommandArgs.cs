/*
 * Wraps certificate-manager requests and replies in a JSON envelope whose payload is itself a JSON
 * string. When writing, each converter puts the numeric command next to a payload that
 * CertificateStoreSerializer has serialized separately. When reading, it parses the envelope,
 * reads cmd first, uses cmd to choose the payload type, and then deserializes the inner string.
 * The request type carries the command and its arguments, and the result type adds a success flag
 * and an error message. Both sides use the same property names, so what one converter writes its
 * own Read can parse.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
    /// <summary>
    /// Reads a result envelope; cmd, isSuccess, errorMsg and result are all required, and any
    /// missing one throws JsonException.
    /// </summary>
    internal class CertificateManagerCommandResultConverter : JsonConverter<CertificateManagerCommandResult>
    {
        public override CertificateManagerCommandResult Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                JsonElement root = document.RootElement;
                if (!root.TryGetProperty("cmd", out JsonElement element))
                {
                    throw new JsonException("Missing command");
                }
                
                // The int is cast without a range check, so an unknown number such as 42 becomes
                // command value 42 and falls to the null branch of the switch below.
                CertificateManagerCommand cmd = (CertificateManagerCommand)element.GetInt32();
                if (!root.TryGetProperty("isSuccess", out JsonElement element2))
                {
                    throw new JsonException("Missing success");
                }

                bool isSuccess = element2.GetBoolean();
                if (!root.TryGetProperty("errorMsg", out JsonElement element3))
                {
                    throw new JsonException("Missing error message");
                }

                string errMsg = element3.GetString();
                if (!root.TryGetProperty("result", out JsonElement element4))
                {
                    throw new JsonException("Missing result");
                }

                // result holds JSON text rather than a nested object, so it is read as a string
                // and parsed a second time once the command is known.
                string result = element4.GetString();

                // Maps each command to the type of its reply. Remove and Edit return a bool,
                // Export returns a nullable CertificateExportState, GetCertificateUsage returns an
                // array and GetLastChangeTime returns a DateTime; unlisted commands, including
                // Invalid, give a null Result.
                object args = cmd switch
                {
                    CertificateManagerCommand.GetCertificates => CertificateStoreSerializer.Deserialize<List<Certificate>>(result),
                    CertificateManagerCommand.AddCertificate => CertificateStoreSerializer.Deserialize<AddCertificateResult>(result),
                    CertificateManagerCommand.RemoveCertificate => CertificateStoreSerializer.Deserialize<bool>(result),
                    CertificateManagerCommand.GenerateCertificate => CertificateStoreSerializer.Deserialize<Certificate>(result),
                    CertificateManagerCommand.EditCertificate => CertificateStoreSerializer.Deserialize<bool>(result),
                    CertificateManagerCommand.ExportCertificate => CertificateStoreSerializer.Deserialize<CertificateExportState?>(result),
                    CertificateManagerCommand.GetCertificateUsage => CertificateStoreSerializer.Deserialize<CertificateInfoDisplayName[]>(result),
                    CertificateManagerCommand.GetLastChangeTime => CertificateStoreSerializer.Deserialize<DateTime>(result),
                    CertificateManagerCommand.GetDefaultGenerationParams =>CertificateStoreSerializer.Deserialize<GenerateCertificateArgs>(result),

                    _ => null,
                };

                return new CertificateManagerCommandResult(cmd, isSuccess, errMsg, args);
            }
        }

        /// <summary>
        /// Result is serialized into its own JSON string and stored as a string property, which is
        /// the form Read parses a second time.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, CertificateManagerCommandResult value,
            JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteNumber("cmd", (int)value.Command);
            writer.WriteBoolean("isSuccess", value.IsSuccess);
            writer.WriteString("errorMsg", value.ErrorMsg);
            writer.WriteString("result", CertificateStoreSerializer.ToJson(value.Result));
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Carries a reply; Result has to be cast according to Command, following the types chosen in
    /// the converter's switch.
    /// </summary>
    [JsonConverter(typeof(CertificateManagerCommandResultConverter))]
    public class CertificateManagerCommandResult
    {
        public CertificateManagerCommand Command { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMsg { get; set; }
        public object Result { get; set; }

        public CertificateManagerCommandResult(CertificateManagerCommand cmd, bool bSuccess, string errorMsg, object result)
        {
            Command = cmd;
            IsSuccess = bSuccess;
            ErrorMsg = errorMsg;
            Result = result;
        }
    }

    /// <summary>
    /// Reads a request envelope; cmd and args must both be present even when the command takes no
    /// arguments.
    /// </summary>
    internal class CertificateManagerCommandArgsConverter : JsonConverter<CertificateManagerCommandArgs>
    {
        public override CertificateManagerCommandArgs Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                JsonElement root = document.RootElement;
                if (!root.TryGetProperty("cmd", out JsonElement element))
                {
                    throw new JsonException("Missing command");
                }
                
                CertificateManagerCommand cmd = (CertificateManagerCommand)element.GetInt32();
                if (!root.TryGetProperty("args", out JsonElement element2))
                {
                    throw new JsonException("Missing arguments");
                }

                string args = element2.GetString();

                // GetCertificates and GetDefaultGenerationParams take no arguments and yield null,
                // and GetLastChangeTime has no entry, so it also falls to null.
                // RemoveCertificate's argument is a bare string.
                object obj = cmd switch
                {
                    CertificateManagerCommand.GetCertificates => null,
                    CertificateManagerCommand.AddCertificate => CertificateStoreSerializer.Deserialize<AddCertificateArgs>(args),
                    CertificateManagerCommand.RemoveCertificate => CertificateStoreSerializer.Deserialize<string>(args),
                    CertificateManagerCommand.GenerateCertificate => CertificateStoreSerializer.Deserialize<GenerateCertificateArgs>(args),
                    CertificateManagerCommand.EditCertificate => CertificateStoreSerializer.Deserialize<EditCertificateArgs>(args),
                    CertificateManagerCommand.ExportCertificate => CertificateStoreSerializer.Deserialize<ExportCertificateArgs>(args),
                    CertificateManagerCommand.GetCertificateUsage => CertificateStoreSerializer.Deserialize<CertificateUsageArgs>(args),
                    CertificateManagerCommand.GetDefaultGenerationParams =>null,

                    _ => null,
                };

                return new CertificateManagerCommandArgs(cmd, obj);
            }
        }

        public override void Write(Utf8JsonWriter writer, CertificateManagerCommandArgs value,
            JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteNumber("cmd", (int)value.Command);
            // Args is turned into its own JSON string with static type object, and Read restores
            // its concrete type from cmd.
            writer.WriteString("args", CertificateStoreSerializer.ToJson<object>(value.Args));
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Carries a request: Command plus an argument object whose type Read picks from the command,
    /// such as AddCertificateArgs for AddCertificate.
    /// </summary>
    [JsonConverter(typeof(CertificateManagerCommandArgsConverter))]
    public class CertificateManagerCommandArgs
    {
        public CertificateManagerCommand Command { get; set; }
        public object Args { get; set; }

        public CertificateManagerCommandArgs(CertificateManagerCommand cmd, object args)
        {
            Command = cmd;
            Args = args;
        }
    }
}
