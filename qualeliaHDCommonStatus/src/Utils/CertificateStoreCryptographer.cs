/*
 * Implements ICertificateStoreCryptographer by forwarding Encrypt and Decrypt to a helper in the
 * Core namespace, through one shared static instance. The time-aware variants ignore the time span
 * and behave like the plain calls.
 */
using System;
using qualelia.CertificateStore;


namespace qualelia.HD.Common.Status.Utils
{
  public class CertificateStoreCryptographer : ICertificateStoreCryptographer
  {
    public static CertificateStoreCryptographer Instance = new CertificateStoreCryptographer();

    public string Encrypt(string plain)
    {
      return qualelia.HD.Core.ObfuscateHelper.Obfuscate(plain);
    }

    public string Decrypt(string cypher)
    {
      return qualelia.HD.Core.ObfuscateHelper.Deobfuscate(cypher);
    }

    public string DecryptWithTime(string cypher, TimeSpan timeSpan)
    {
      return Decrypt(cypher);
    }

    public string EncryptWithTime(string plain)
    {
      return Encrypt(plain);
    }
  }
}
