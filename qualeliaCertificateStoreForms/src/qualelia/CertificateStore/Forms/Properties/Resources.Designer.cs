namespace qualelia.CertificateStore.Forms.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("qualelia.CertificateStore.Forms.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddCertificateAddFailed {
            get {
                return ResourceManager.GetString("AddCertificateAddFailed", resourceCulture);
            }
        }
        
        internal static string AddCertificateCaption {
            get {
                return ResourceManager.GetString("AddCertificateCaption", resourceCulture);
            }
        }
        
        internal static string AppUri {
            get {
                return ResourceManager.GetString("AppUri", resourceCulture);
            }
        }
        
        internal static string AuthKeyIdent {
            get {
                return ResourceManager.GetString("AuthKeyIdent", resourceCulture);
            }
        }
        
        internal static string BasicConstrainCA {
            get {
                return ResourceManager.GetString("BasicConstrainCA", resourceCulture);
            }
        }
        
        internal static string CertAlreadyPresentMultiple {
            get {
                return ResourceManager.GetString("CertAlreadyPresentMultiple", resourceCulture);
            }
        }
        
        internal static string CertAlreadyPresentSingle {
            get {
                return ResourceManager.GetString("CertAlreadyPresentSingle", resourceCulture);
            }
        }
        
        internal static string CertDialogFilterPfx {
            get {
                return ResourceManager.GetString("CertDialogFilterPfx", resourceCulture);
            }
        }
        
        internal static string CertExportPrivateKeyNoPassword {
            get {
                return ResourceManager.GetString("CertExportPrivateKeyNoPassword", resourceCulture);
            }
        }
        
        internal static string CertExportPrivateKeyQuestion {
            get {
                return ResourceManager.GetString("CertExportPrivateKeyQuestion", resourceCulture);
            }
        }
        
        internal static string CertificateDetails {
            get {
                return ResourceManager.GetString("CertificateDetails", resourceCulture);
            }
        }
        
        internal static string CertificateEmptyPasswordNotAllowed {
            get {
                return ResourceManager.GetString("CertificateEmptyPasswordNotAllowed", resourceCulture);
            }
        }
        
        internal static string CertificateExpiredOrNotYetValid {
            get {
                return ResourceManager.GetString("CertificateExpiredOrNotYetValid", resourceCulture);
            }
        }
        
        internal static string CertificateHasPrivateKey {
            get {
                return ResourceManager.GetString("CertificateHasPrivateKey", resourceCulture);
            }
        }
        
        internal static string CertificateInvalidData {
            get {
                return ResourceManager.GetString("CertificateInvalidData", resourceCulture);
            }
        }
        
        internal static string CertificateIsAuthentication {
            get {
                return ResourceManager.GetString("CertificateIsAuthentication", resourceCulture);
            }
        }
        
        internal static string CertificateIsRejected {
            get {
                return ResourceManager.GetString("CertificateIsRejected", resourceCulture);
            }
        }
        
        internal static string CertificateIsTrusted {
            get {
                return ResourceManager.GetString("CertificateIsTrusted", resourceCulture);
            }
        }
        
        internal static string CertificatesComboboxItemCreate {
            get {
                return ResourceManager.GetString("CertificatesComboboxItemCreate", resourceCulture);
            }
        }
        
        internal static string CertificatesComboboxItemManage {
            get {
                return ResourceManager.GetString("CertificatesComboboxItemManage", resourceCulture);
            }
        }
        
        internal static string CertificatesComboboxItemNone {
            get {
                return ResourceManager.GetString("CertificatesComboboxItemNone", resourceCulture);
            }
        }
        
        internal static string CertificatesComboboxItemRemoved {
            get {
                return ResourceManager.GetString("CertificatesComboboxItemRemoved", resourceCulture);
            }
        }
        
        internal static string CertificateWillExpireSoon {
            get {
                return ResourceManager.GetString("CertificateWillExpireSoon", resourceCulture);
            }
        }
        
        internal static string CertNotInStore {
            get {
                return ResourceManager.GetString("CertNotInStore", resourceCulture);
            }
        }
        
        internal static string CertStoreAdd {
            get {
                return ResourceManager.GetString("CertStoreAdd", resourceCulture);
            }
        }
        
        internal static string CertStoreCreate {
            get {
                return ResourceManager.GetString("CertStoreCreate", resourceCulture);
            }
        }
        
        internal static string CertStoreExport {
            get {
                return ResourceManager.GetString("CertStoreExport", resourceCulture);
            }
        }
        
        internal static string CertStoreNotReferenced {
            get {
                return ResourceManager.GetString("CertStoreNotReferenced", resourceCulture);
            }
        }
        
        internal static string CertStoreRemove {
            get {
                return ResourceManager.GetString("CertStoreRemove", resourceCulture);
            }
        }
        
        internal static string CertStoreShowDetails {
            get {
                return ResourceManager.GetString("CertStoreShowDetails", resourceCulture);
            }
        }
        
        internal static string CertStoreToggleCertAuthenticate {
            get {
                return ResourceManager.GetString("CertStoreToggleCertAuthenticate", resourceCulture);
            }
        }
        
        internal static string CertStoreTrust {
            get {
                return ResourceManager.GetString("CertStoreTrust", resourceCulture);
            }
        }
        
        internal static string CertStoreUnavailable {
            get {
                return ResourceManager.GetString("CertStoreUnavailable", resourceCulture);
            }
        }
        
        internal static string CertStoreUntrust {
            get {
                return ResourceManager.GetString("CertStoreUntrust", resourceCulture);
            }
        }
        
        internal static string CommonName {
            get {
                return ResourceManager.GetString("CommonName", resourceCulture);
            }
        }
        
        internal static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        internal static string DistingName {
            get {
                return ResourceManager.GetString("DistingName", resourceCulture);
            }
        }
        
        internal static string DnsNames {
            get {
                return ResourceManager.GetString("DnsNames", resourceCulture);
            }
        }
        
        internal static string DomainComponent {
            get {
                return ResourceManager.GetString("DomainComponent", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ExportCertificateCaption {
            get {
                return ResourceManager.GetString("ExportCertificateCaption", resourceCulture);
            }
        }
        
        internal static string ExportCertificateFailed {
            get {
                return ResourceManager.GetString("ExportCertificateFailed", resourceCulture);
            }
        }
        
        internal static string ExportCertificateIncorrectPassword {
            get {
                return ResourceManager.GetString("ExportCertificateIncorrectPassword", resourceCulture);
            }
        }
        
        internal static string ExportCertificateSuccess {
            get {
                return ResourceManager.GetString("ExportCertificateSuccess", resourceCulture);
            }
        }
        
        internal static string Extensions {
            get {
                return ResourceManager.GetString("Extensions", resourceCulture);
            }
        }
        
        internal static string ExtKeyUsage {
            get {
                return ResourceManager.GetString("ExtKeyUsage", resourceCulture);
            }
        }
        
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        internal static string GenerateCertificateCaption {
            get {
                return ResourceManager.GetString("GenerateCertificateCaption", resourceCulture);
            }
        }
        
        internal static string GenerateCertificateFailed {
            get {
                return ResourceManager.GetString("GenerateCertificateFailed", resourceCulture);
            }
        }
        
        internal static string InvalidAppUri {
            get {
                return ResourceManager.GetString("InvalidAppUri", resourceCulture);
            }
        }
        
        internal static string InvalidInputPath {
            get {
                return ResourceManager.GetString("InvalidInputPath", resourceCulture);
            }
        }
        
        internal static string InvalidOutputPath {
            get {
                return ResourceManager.GetString("InvalidOutputPath", resourceCulture);
            }
        }
        
        internal static string IpAddresses {
            get {
                return ResourceManager.GetString("IpAddresses", resourceCulture);
            }
        }
        
        internal static string Issuer {
            get {
                return ResourceManager.GetString("Issuer", resourceCulture);
            }
        }
        
        internal static string KeyUsage {
            get {
                return ResourceManager.GetString("KeyUsage", resourceCulture);
            }
        }
        
        internal static string Locality {
            get {
                return ResourceManager.GetString("Locality", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string NoFileLoaded {
            get {
                return ResourceManager.GetString("NoFileLoaded", resourceCulture);
            }
        }
        
        internal static string OpenCertDialogFilter {
            get {
                return ResourceManager.GetString("OpenCertDialogFilter", resourceCulture);
            }
        }
        
        internal static string Organization {
            get {
                return ResourceManager.GetString("Organization", resourceCulture);
            }
        }
        
        internal static string OrgUnit {
            get {
                return ResourceManager.GetString("OrgUnit", resourceCulture);
            }
        }
        
        internal static string RejectCertificateCaption {
            get {
                return ResourceManager.GetString("RejectCertificateCaption", resourceCulture);
            }
        }
        
        internal static string RejectCertificateFailed {
            get {
                return ResourceManager.GetString("RejectCertificateFailed", resourceCulture);
            }
        }
        
        internal static string RemoveCertificateCaption {
            get {
                return ResourceManager.GetString("RemoveCertificateCaption", resourceCulture);
            }
        }
        
        internal static string RemoveCertificateConfirm {
            get {
                return ResourceManager.GetString("RemoveCertificateConfirm", resourceCulture);
            }
        }
        
        internal static string RemoveCertificateRemFailed {
            get {
                return ResourceManager.GetString("RemoveCertificateRemFailed", resourceCulture);
            }
        }
        
        internal static string SaveCertDialogFilter {
            get {
                return ResourceManager.GetString("SaveCertDialogFilter", resourceCulture);
            }
        }
        
        internal static string SigAlgorithm {
            get {
                return ResourceManager.GetString("SigAlgorithm", resourceCulture);
            }
        }
        
        internal static string StateProvince {
            get {
                return ResourceManager.GetString("StateProvince", resourceCulture);
            }
        }
        
        internal static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        internal static string SubjectAltNames {
            get {
                return ResourceManager.GetString("SubjectAltNames", resourceCulture);
            }
        }
        
        internal static string SubjKeyIdent {
            get {
                return ResourceManager.GetString("SubjKeyIdent", resourceCulture);
            }
        }
        
        internal static string Thumbprint {
            get {
                return ResourceManager.GetString("Thumbprint", resourceCulture);
            }
        }
        
        internal static string ToggleCertAuthenticateCaption {
            get {
                return ResourceManager.GetString("ToggleCertAuthenticateCaption", resourceCulture);
            }
        }
        
        internal static string ToggleCertAuthenticateFailed {
            get {
                return ResourceManager.GetString("ToggleCertAuthenticateFailed", resourceCulture);
            }
        }
        
        internal static string TrustCertificateCaption {
            get {
                return ResourceManager.GetString("TrustCertificateCaption", resourceCulture);
            }
        }
        
        internal static string TrustCertificateFailed {
            get {
                return ResourceManager.GetString("TrustCertificateFailed", resourceCulture);
            }
        }
        
        internal static string UnexpectedReturnType {
            get {
                return ResourceManager.GetString("UnexpectedReturnType", resourceCulture);
            }
        }
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        internal static string ValidFrom {
            get {
                return ResourceManager.GetString("ValidFrom", resourceCulture);
            }
        }
        
        internal static string Validity {
            get {
                return ResourceManager.GetString("Validity", resourceCulture);
            }
        }
        
        internal static string ValidUntil {
            get {
                return ResourceManager.GetString("ValidUntil", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
