using System;
using System.Reflection;

namespace qualelia.CertificateStore
{
    public enum CertificateFormat
    {
        Default = 0,

        PEM = 1,

        DER = 2,

        PKCS7 = 3,

        PKCS12 = 4,

        // Names the later callers (008, 005) use for the same formats.
        None = Default,
        Pem = PEM,
        Der = DER,
        Pkcs12 = PKCS12
    }

    public enum HashAlgorithm
    {
        None,
        SHA1,
        SHA256,
        SHA384,
        SHA512,
        Sha256 = SHA256,
        Sha384 = SHA384,
        Sha512 = SHA512
    }

    public enum CertificateKeyUsage
    {
        digitalSignature,
        nonRepudiation,
        keyEncipherment,
        dataEncipherment,
        keyAgreement,
        keyCertSign,
        cRLSign,
        encipherOnly,
        decipherOnly,
        DigitalSignature = digitalSignature,
        NonRepudiation = nonRepudiation
    }

    /// <summary>
    /// Groups in hundreds: the first hundred are internal errors, the 100s are failures to show in
    /// the client, the 200s need user action, and the 300s are successes.
    /// </summary>
    [Obfuscation]
    public enum CertificateExportState
    {
        //all states before have an internal error
        InvalidState = 0,
        InvalidArgument = 100,

        Failed = 110,         //errors in this range should be shown in client (gui)
        FailedNoData = 130,
        FailedIncorrectPassword = 140,
        
        PasswordRequired = 210,   //user has to take some actions to switch from this state
        PasswordNotAvailable = 220,

    CreatedWithoutPrivateKey = 310,
        CreatedWithPrivateKey = 320,

        // Names the manager (008) and the client grid (005) use for the same states.
        GenericError = InvalidArgument,
        ExportFailed = Failed,
        FileNotCreated = 120,
        ThumbprintNotInStore = FailedNoData,
        CertificateNotFound = FailedNoData,
        InvalidPassword = FailedIncorrectPassword,
        PasswordIncorrect = FailedIncorrectPassword,
        NeedPassword = PasswordRequired,
        MissingPrivateKeyExportAllowed = PasswordRequired,
        StoreInvalidState = PasswordNotAvailable,
        MissingPrivateKeyExportNotAllowed = PasswordNotAvailable,
        CanExportWithoutPass = CreatedWithoutPrivateKey,
        PendingDownload = CreatedWithoutPrivateKey,
        Exporting = CreatedWithPrivateKey,
        PendingDownloadPartial = CreatedWithPrivateKey
    }

    /// <summary>
    /// Flags to combine; a manager reports unmet ones through missingReqs.
    /// </summary>
    [Flags]
    public enum CertificateRequirement
    {
        None = 0,
        Valid = 1,
        PrivateKey = 2,
        Trusted = 4,
        Authentication = 8,
        KnownChainTrusted = 16,
        KnownChainValid = 32,

        // Names the manager (008) and the forms (005, 009) use for the same flags.
        ValidDate = Valid,
        HasPrivateKey = PrivateKey,
        Private = PrivateKey,
        CanBeUsedForAuthentication = Authentication,
        Authenticate = Authentication,
        ValidChain = KnownChainValid,
        // Asked for by 008/009 but not checked by MeetsRequirements.
        HasPermissions = 64,
        VerificationPossible = 128,
        ValidSignature = 256,
        Recommended = 512
    }
}
