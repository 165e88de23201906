/*
 * String encryption for values such as passwords; DecryptWithTime also takes a time span.
 */
using System;

namespace qualelia.CertificateStore
{
    public interface ICertificateStoreCryptographer
    {
        string Encrypt(string plain);
        string Decrypt(string cypher);
        string DecryptWithTime(string cypher, TimeSpan timeSpan);
        string EncryptWithTime(string plain);
    }
}
