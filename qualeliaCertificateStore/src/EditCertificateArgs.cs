/*
 * Describes a change to a certificate identified by thumbprint: either its trust flag or its
 * permission flags, as selected by EditMode.
 */
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
    public enum EditCertificateMode
    {
        None = 0,

        Trust = 1,

        Permissions = 2
    }
    
    public class EditCertificateArgs
    {
        [JsonPropertyName("editMode")]
        public EditCertificateMode EditMode;
        [JsonPropertyName("trust")]
        public bool Trust;
        [JsonPropertyName("thumb")]
        public string Thumbprint;
        [JsonPropertyName("permissions")]
        public CertificatePermissions Permissions;

        /// <summary>
        /// Trust edit: sets the mode to Trust and leaves Permissions as None.
        /// </summary>
        public EditCertificateArgs(string thumbPrint, bool bTrust) : this(thumbPrint, EditCertificateMode.Trust, bTrust, CertificatePermissions.None)
        {
        }

        /// <summary>
        /// Permissions edit: sets the mode to Permissions with trust false.
        /// </summary>
        public EditCertificateArgs(string thumbPrint, CertificatePermissions perm) : this(thumbPrint, EditCertificateMode.Permissions, false, perm)
        {
    }

    /// <summary>
    /// The JSON deserializer uses this constructor instead of the two convenience constructors
    /// above.
    /// </summary>
    [JsonConstructor]
        public EditCertificateArgs(string Thumbprint, EditCertificateMode EditMode, bool trust, CertificatePermissions Permissions)
        {
            this.Thumbprint = Thumbprint;
            this.EditMode = EditMode;
            this.Trust = trust;
            this.Permissions = Permissions;
        }
    }
}
