/*
 * Password check signature: returns whether the password is valid and passes failure text out.
 */
namespace qualelia.CertificateStore.Forms.Utility
{
    internal delegate bool ValidatePasswordDelegate(object sender, string password, out string errorMessage);
}
