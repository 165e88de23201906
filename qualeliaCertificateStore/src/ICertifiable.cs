/*
 * An item that yields its certificate info and child items that do the same.
 */
using System.Collections.Generic;

namespace qualelia.CertificateStore
{
    public interface ICertifiable
    {
        IEnumerable<ICertifiable> GetCertifiableChildItems();

        IEnumerable<ICertificateInfo> GetCertificateInfo();
    }
}
