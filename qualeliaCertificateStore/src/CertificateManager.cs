/*
 * Numbers the commands exchanged with the certificate manager and mirrors them as features. Each
 * feature has the same value as its command, so a command cast to int matches its feature.
 * GenerateCertificate2, GetDefaultGenerationParams and ExtendedGenerationParams all share 9, the
 * same number as the GetDefaultGenerationParams command.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
    public enum CertificateManagerCommand
    {
        Invalid = 0,
        GetCertificates = 1,
        /// <summary>
        /// Members without an explicit value continue counting from 1, so AddCertificate is 2 and
        /// GetDefaultGenerationParams is 9; these numbers are what the converters write as cmd.
        /// </summary>
        AddCertificate,
        RemoveCertificate,
        GenerateCertificate,
        EditCertificate,
        ExportCertificate,
        GetCertificateUsage,
        GetLastChangeTime,
        GetDefaultGenerationParams
    }

    public enum CertificateManagerFeature
    {
        None = 0,
        GetCertificates = (int)CertificateManagerCommand.GetCertificates,
        AddCertificate = (int)CertificateManagerCommand.AddCertificate,
        RemoveCertificate = (int)CertificateManagerCommand.RemoveCertificate,
        GenerateCertificate = (int)CertificateManagerCommand.GenerateCertificate,
        EditCertificate = (int)CertificateManagerCommand.EditCertificate,
        ExportCertificate = (int)CertificateManagerCommand.ExportCertificate,
        GetCertificateUsage = (int)CertificateManagerCommand.GetCertificateUsage,
        GetLastChangeTime = (int)CertificateManagerCommand.GetLastChangeTime,
        GenerateCertificate2 = 9,
        GetDefaultGenerationParams = GenerateCertificate2,
        ExtendedGenerationParams = GenerateCertificate2
    }
}
