/*
 * Shows one certificate's details next to the chain of issuers above it. LoadData stores the
 * expiry threshold and one UTC timestamp, then BuildChain walks issuers through the supplied
 * certificate list. The root-first chain is bound to the chain grid, and focus goes to its last
 * row, which is the certificate itself. Changing the focused chain row runs
 * gridViewCertChain_FocusedRowChanged, which fills the detail grid from GetAllInfos or with a
 * single error row for an issuer that was not found. Both RowCellStyle handlers color text from
 * each row's status, and the shared fields must be set by LoadData before any status is computed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.CertificateStore;
using qualelia.CertificateStore.Forms.Properties;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace brameDex.Forms
{
    internal partial class CertificateInfoForm : Form
    {
        /// <summary>
        /// The window before NotAfter in which a certificate counts as expiring. It is set by
        /// LoadData and read both by the ChainInfoItem constructor (through BuildChain) and by
        /// GetAllInfos.
        /// </summary>
        private TimeSpan expirationThreshold;
        /// <summary>
        /// One UTC instant taken per LoadData, so every status in the chain and in the details is
        /// judged against the same moment.
        /// </summary>
        private DateTime now;

        public CertificateInfoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry point after construction. If cert or its Cert is null, only the title is cleared
        /// and both grids keep whatever they were showing before.
        /// </summary>
        public void LoadData(Certificate cert, List<Certificate> allCerts, TimeSpan expirationThreshold)
        {
            this.expirationThreshold = expirationThreshold;

            if (cert?.Cert == null)
            {
                this.Text = string.Empty;
                return;
            }

            // A certificate without a subject CN still gets a title, ending in " - " with nothing
            // after it.
            this.Text = Resources.CertificateDetails + " - " +
                        (Certificate.GetCertificateAttribute(cert.Cert.SubjectDN, X509Name.CN) ?? string.Empty);
            // Must be set before BuildChain, because each ChainInfoItem compares its validity
            // dates against this value.
            now = DateTime.UtcNow;

            var certChain = BuildChain(cert, allCerts);
            gridCtrlCertChain.DataSource = certChain;
            // The chain is ordered root first, so the last index is the certificate passed in.
            // Here the chain holds at least that certificate, so the index is never negative.
            gridViewCertChain.FocusedRowHandle = certChain.Count -1;
        }

        private List<ChainInfoItem> BuildChain(Certificate cert, List<Certificate> allCerts)
        {
            var chain = new List<ChainInfoItem>();

            while (cert != null)
            {
                var chainInfoItem = new ChainInfoItem(cert, now, expirationThreshold);
                chain.Insert(0, chainInfoItem);

                // A null result is treated like true, ending the walk without a placeholder.
                var isSelfSigned = cert.Cert.IsSelfSigned();
                if (isSelfSigned == null ||
                    isSelfSigned == true)
                {
                    break;
                }

                var issuer = cert.Cert.FindIssuer(allCerts);
                if (issuer is null)
                {
                    string displayName = null;
                    // Key id bytes become uppercase hex, two digits per byte, with no separators;
                    // for example {0x0A, 0xFF} gives "0AFF".
                    var issuerSki = Certificate.GetAuthorityKeyId(cert.Cert);
                    if (issuerSki != null)
                    {
                        var displaySb = new StringBuilder();
                        foreach (var b in issuerSki)
                        {
                            displaySb.Append(b.ToString("X2"));
                        }
                        displayName = displaySb.ToString();
                    }

                    // Whenever the certificate has an issuer DN, the issuer's CN takes precedence
                    // over the hex authority key id. A DN without a CN gives an empty string, and then
                    // the key id label is kept.
                    if (cert.Cert.IssuerDN != null)
                    {
                        var issuerCn = Certificate.GetCertificateAttribute(cert.Cert.IssuerDN, X509Name.CN);
                        if (!string.IsNullOrEmpty(issuerCn) || displayName == null)
                            displayName = issuerCn;
                    }

                    // With neither an authority key id nor an issuer DN, there is nothing to name
                    // the missing issuer, so the chain simply ends at cert.
                    if (displayName is null)
                    {
                        break;
                    }

                    // The placeholder has a null Certificate and Error status. FocusedRowChanged
                    // recognizes it by the null and shows the not-in-store message instead of
                    // details.
                    chainInfoItem = new ChainInfoItem(displayName);
                    chain.Insert(0, chainInfoItem);
                    break;
                }
                else
                {
                    cert = issuer;
                }
            }

            return chain;
        }

        /// <summary>
        /// Rebuilds the detail grid for the focused chain row. Rows with a certificate are grouped
        /// by category. A placeholder row hides and ungroups the category column, because its
        /// single message row has no category header worth showing.
        /// </summary>
        private void gridViewCertChain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!(sender is GridView grid))
            {
                return;
            }

            if (!(grid.GetRow(e.FocusedRowHandle) is ChainInfoItem chainInfoItem))
            {
                return;
            }

            if (chainInfoItem.Certificate != null)
            {
                colCategory.Visible = true;
                gridViewCertInfo.GroupCount = 1;
                colCategory.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                gridCtrlCertInfo.DataSource = GetAllInfos(chainInfoItem.Certificate);
            }
            else
            {
                colCategory.Visible = false;
                gridViewCertInfo.GroupCount = 0;
                colCategory.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;

                gridCtrlCertInfo.DataSource = new List<CertificateInfoItem>()
                {
                    new CertificateInfoItem(CertificateInfoCategory.General,
                        Resources.Error,
                        Resources.CertNotInStore,
                        CertificateInfoStatus.Error)
                };
            }

            // Opens every category group so the detail rows are visible without the user expanding
            // each one.
            gridViewCertInfo.ExpandAllGroups();
        }

        /// <summary>
        /// Colors only the chain name cell: Good green, Warning orange, Error red. Any other status
        /// returns before UseForeColor is set, so the default color stays. ChainInfoItem never
        /// assigns Good, and a certificate that is within its dates and not expiring keeps the
        /// default Invalid status.
        /// </summary>
        private void gridViewCertChain_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (!(sender is GridView grid))
                return;

            if (e.Column != colChainCert)
                return;

            if (!(grid.GetRow(e.RowHandle) is ChainInfoItem chainInfoItem))
                return;

            if (chainInfoItem.Status == CertificateInfoStatus.Good)
            {
                e.Appearance.ForeColor = Color.Green;
            }
            else if (chainInfoItem.Status == CertificateInfoStatus.Warning)
            {
                e.Appearance.ForeColor = Color.Orange;
            }
            else if (chainInfoItem.Status == CertificateInfoStatus.Error)
            {
                e.Appearance.ForeColor = Color.Red;
            }
            else
            {
                return;
            }

            e.Appearance.Options.UseForeColor = true;
        }

        /// <summary>
        /// Builds the flat row list for one certificate. The grid groups the rows by Category and
        /// sorts the groups ascending by enum value, so the headers appear as General, Subject,
        /// Issuer, Validity, Extensions, SAN, whatever order the rows are added in.
        /// </summary>
        private List<CertificateInfoItem> GetAllInfos(Certificate cert)
        {
            if (cert == null)
            {
                return new List<CertificateInfoItem>();
            }

            var x509 = cert.Cert;
            List<CertificateInfoItem> rl = new List<CertificateInfoItem>();

            rl.Add(new CertificateInfoItem(CertificateInfoCategory.General,
                Resources.Thumbprint,
                cert.Thumbprint));

            rl.Add(new CertificateInfoItem(CertificateInfoCategory.General,
                Resources.SigAlgorithm,
                x509.SigAlgName));

            // Pass 0 reads the subject DN and pass 1 the issuer DN. The same eight attribute rows
            // are added for each, even when an attribute is absent.
            for (int j = 0; j < 2; j++)
            {
                var cat = CertificateInfoCategory.Subject;
                var dn = x509.SubjectDN;
                if (j != 0)
                {
                    cat = CertificateInfoCategory.Issuer;
                    dn = x509.IssuerDN;
                }

                rl.Add(new CertificateInfoItem(cat,
                    Resources.CommonName,
                    Certificate.GetCertificateAttribute(dn, X509Name.CN)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.OrgUnit,
                    Certificate.GetCertificateAttribute(dn, X509Name.OU)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.Organization,
                    Certificate.GetCertificateAttribute(dn, X509Name.O)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.Locality,
                    Certificate.GetCertificateAttribute(dn, X509Name.L)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.StateProvince,
                    Certificate.GetCertificateAttribute(dn, X509Name.ST)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.Country,
                    Certificate.GetCertificateAttribute(dn, X509Name.C)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.DistingName,
                    Certificate.GetCertificateAttribute(dn, X509Name.DnQualifier)));

                rl.Add(new CertificateInfoItem(cat,
                    Resources.DomainComponent,
                    Certificate.GetCertificateAttribute(dn, X509Name.DC)));
            }

            // Status for the expiry row: already past gives Error, inside the threshold gives
            // Warning, otherwise Info. Example: with a 30-day threshold and NotAfter 10 days after
            // now, the row is Warning.
            var validityStatus = CertificateInfoStatus.Info;
            if (x509.NotAfter < now)
            {
                validityStatus = CertificateInfoStatus.Error;
            }
            else if (x509.NotAfter < now + expirationThreshold)
            {
                validityStatus = CertificateInfoStatus.Warning;
            }

            // Dates are shown in local time with the current culture's default format. A start
            // date still in the future marks the row Error.
            rl.Add(new CertificateInfoItem(CertificateInfoCategory.Validity,
                Resources.ValidFrom,
                x509.NotBefore.ToLocalTime().ToString(),
                now < x509.NotBefore ? CertificateInfoStatus.Error : CertificateInfoStatus.Info));

            rl.Add(new CertificateInfoItem(CertificateInfoCategory.Validity,
                Resources.ValidUntil,
                x509.NotAfter.ToLocalTime().ToString(),
                validityStatus));

            // In BouncyCastle, GetBasicConstraints returns -1 when the certificate is not a CA and
            // the path length limit otherwise.
            rl.Add(new CertificateInfoItem(CertificateInfoCategory.Extensions,
                Resources.BasicConstrainCA,
                x509.GetBasicConstraints() == -1 ? Resources.No : Resources.Yes));

            // Key usage flags go one per line. The memo editor on the value column, together with
            // RowAutoHeight, lets the row grow to show every line.
            var ku = cert.GetKeyUsage();
            if (ku.Count > 0)
            {
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.Extensions,
                    Resources.KeyUsage,
                    string.Join(Environment.NewLine, ku.Select(el => el.ToString()))));
            }

            // GetExtendedKeyUsage yields null when the extension is absent, hence the null check
            // before Any. Each OID is turned into a short name.
            var sea = x509.GetExtendedKeyUsage()?.Select(el => GetExtendedKeyUsage(el));
            if (sea != null && sea.Any())
            {
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.Extensions,
                    Resources.ExtKeyUsage,
                    string.Join(Environment.NewLine, sea)));
            }

            // One builder serves both key id rows and is cleared before each, so the authority key
            // id text never includes the subject key id.
            var displaySb = new StringBuilder();

            byte[] ski = Certificate.GetSubjectKeyId(x509);
            if (ski != null && ski.Length != 0)
            {
                displaySb.Clear();
                foreach (var b in ski)
                {
                    displaySb.Append(b.ToString("X2"));
                }
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.Extensions,
                    Resources.SubjKeyIdent,
                    displaySb.ToString()));
            }

            byte[] aki = Certificate.GetAuthorityKeyId(x509);
            if (aki != null && aki.Length != 0)
            {
                displaySb.Clear();
                foreach (var b in aki)
                {
                    displaySb.Append(b.ToString("X2"));
                }
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.Extensions,
                    Resources.AuthKeyIdent,
                    displaySb.ToString()));
            }

            // Subject alternative name rows come from the Certificate wrapper's string properties
            // and are added only when those strings are non-empty.
            if (!string.IsNullOrEmpty(cert.ApplicationUri))
            {
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.SAN,
                    Resources.AppUri,
                    cert.ApplicationUri));
            }

            if (!string.IsNullOrEmpty(cert.IpAddresses))
            {
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.SAN,
                    Resources.IpAddresses,
                    cert.IpAddresses));
            }

            if (!string.IsNullOrEmpty(cert.DnsNames))
            {
                rl.Add(new CertificateInfoItem(CertificateInfoCategory.SAN,
                    Resources.DnsNames,
                    cert.DnsNames));
            }

            return rl;
        }

        /// <summary>
        /// Only group header rows are rewritten, turning the category enum into a localized header.
        /// Ordinary cells keep their default text, and Invalid or unknown categories get an empty
        /// header.
        /// </summary>
        private void gridViewCertInfo_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.IsForGroupRow)
            {
                e.DisplayText = e.Value switch
                {
                    CertificateInfoCategory.General => Resources.General,
                    CertificateInfoCategory.Subject => Resources.Subject,
                    CertificateInfoCategory.Issuer => Resources.Issuer,
                    CertificateInfoCategory.Validity => Resources.Validity,
                    CertificateInfoCategory.Extensions => Resources.Extensions,
                    CertificateInfoCategory.SAN => Resources.SubjectAltNames,
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// Applies the same color mapping as the chain grid, but only to the value column. Rows
        /// built with the three-argument constructor carry Info and keep the default color.
        /// </summary>
        private void gridViewCertInfo_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (!(sender is GridView grid))
                return;

            if (e.Column != colValue)
                return;

            if (!(grid.GetRow(e.RowHandle) is CertificateInfoItem certificateItem))
                return;

            if (certificateItem.Status == CertificateInfoStatus.Good)
            {
                e.Appearance.ForeColor = Color.Green;
            }
            else if (certificateItem.Status == CertificateInfoStatus.Warning)
            {
                e.Appearance.ForeColor = Color.Orange;
            }
            else if (certificateItem.Status == CertificateInfoStatus.Error)
            {
                e.Appearance.ForeColor = Color.Red;
            }
            else
            {
                return;
            }

            e.Appearance.Options.UseForeColor = true;
        }

        /// <summary>
        /// Maps the extended key usage identifiers BouncyCastle names in KeyPurposeID to short
        /// labels. Any other OID falls back to DerObjectIdentifier.ToString, which is its dotted
        /// number string.
        /// </summary>
        private static string GetExtendedKeyUsage(DerObjectIdentifier id)
        {
            if (id.Equals(KeyPurposeID.id_kp_serverAuth))
            {
                return "serverAuth";
            }
            else if (id.Equals(KeyPurposeID.id_kp_clientAuth))
            {
                return "clientAuth";
            }
            else if (id.Equals(KeyPurposeID.id_kp_codeSigning))
            {
                return "codeSigning";
            }
            else if (id.Equals(KeyPurposeID.id_kp_emailProtection))
            {
                return "emailProtection";
            }
            else if (id.Equals(KeyPurposeID.id_kp_ipsecEndSystem))
            {
                return "ipsecEndSystem";
            }
            else if (id.Equals(KeyPurposeID.id_kp_ipsecTunnel))
            {
                return "ipsecTunnel";
            }
            else if (id.Equals(KeyPurposeID.id_kp_ipsecUser))
            {
                return "ipsecUser";
            }
            else if (id.Equals(KeyPurposeID.id_kp_timeStamping))
            {
                return "timeStamping";
            }
            else if (id.Equals(KeyPurposeID.id_kp_OCSPSigning))
            {
                return "ocspSigning";
            }
            else if (id.Equals(KeyPurposeID.id_kp_dvcs))
            {
                return "dvcs";
            }
            else if (id.Equals(KeyPurposeID.id_kp_eapOverPPP))
            {
                return "eapOverPPP";
            }
            else if (id.Equals(KeyPurposeID.id_kp_eapOverLAN))
            {
                return "eapOverLAN";
            }
            else if (id.Equals(KeyPurposeID.id_kp_scvpServer))
            {
                return "scvpServer";
            }
            else if (id.Equals(KeyPurposeID.id_kp_scvpClient))
            {
                return "scvpClient";
            }
            else if (id.Equals(KeyPurposeID.id_kp_ipsecIKE))
            {
                return "ipsecIKE";
            }
            else if (id.Equals(KeyPurposeID.id_kp_capwapAC))
            {
                return "capwapAC";
            }
            else if (id.Equals(KeyPurposeID.id_kp_capwapWTP))
            {
                return "capwapWTP";
            }
            else if (id.Equals(KeyPurposeID.id_kp_cmcCA))
            {
                return "cmcCA";
            }
            else if (id.Equals(KeyPurposeID.id_kp_cmcRA))
            {
                return "cmcRA";
            }
            else if (id.Equals(KeyPurposeID.id_kp_cmKGA))
            {
                return "cmKGA";
            }
            else if (id.Equals(KeyPurposeID.id_kp_smartcardlogon))
            {
                return "smartcardlogon";
            }
            else if (id.Equals(KeyPurposeID.id_kp_macAddress))
            {
                return "macAddress";
            }

            return id.ToString();
        }

        /// <summary>
        /// Invalid takes value 0, so a default value is never a real category. The order of the
        /// others sets the group order, because the grid sorts Category by value.
        /// </summary>
        private enum CertificateInfoCategory
        {
            Invalid,
            General,
            Subject,
            Issuer,
            Validity,
            Extensions,
            SAN
        }

        /// <summary>
        /// Invalid is the default value 0. The RowCellStyle handlers color only Good, Warning and
        /// Error.
        /// </summary>
        private enum CertificateInfoStatus
        {
            Invalid,
            Info,
            Good,
            Warning,
            Error
        }

        /// <summary>
        /// One row of the chain grid: a store certificate, or a named placeholder for an issuer
        /// that was not found.
        /// </summary>
        private class ChainInfoItem
        {
            /// <summary>
            /// A certificate that has not started yet or has expired gets Error. One expiring
            /// within the threshold gets Warning, and any other keeps the default status. A null
            /// cert leaves DisplayName null as well.
            /// </summary>
            public ChainInfoItem(Certificate cert, DateTime utcNow, TimeSpan expirationThreshold)
            {
                Certificate = cert;

                if (cert == null)
                {
                    return;
                }

                DisplayName = Certificate.GetCertificateAttribute(cert.Cert.SubjectDN, X509Name.CN);

                if (utcNow < cert.Cert.NotBefore || cert.Cert.NotAfter < utcNow)
                {
                    Status = CertificateInfoStatus.Error;
                }
                else if (cert.Cert.NotAfter < utcNow + expirationThreshold)
                {
                    Status = CertificateInfoStatus.Warning;
                }
            }

            /// <summary>
            /// Placeholder row: it has no certificate and is always marked Error, so the missing
            /// issuer is drawn in red.
            /// </summary>
            public ChainInfoItem (string displayName)
            {
                DisplayName = displayName;
                Status = CertificateInfoStatus.Error;
            }

            public Certificate Certificate { get; }
            public string DisplayName { get; }
            public CertificateInfoStatus Status { get; }

            /// <summary>
            /// The grid may show this text. It is null for a certificate without a subject CN or
            /// one built from a null cert.
            /// </summary>
            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>
        /// One row of the detail grid. Category drives the grouping, Type is the row label, Value
        /// is the shown text, and Status sets the value color.
        /// </summary>
        private class CertificateInfoItem
        {
            /// <summary>
            /// Defaults the status to Info, which the RowCellStyle handler leaves in the default
            /// color.
            /// </summary>
            public CertificateInfoItem(CertificateInfoCategory cat, string typ, string val) : this(cat, typ, val, CertificateInfoStatus.Info)
            {

            }

            public CertificateInfoItem(CertificateInfoCategory cat, string typ, string val, CertificateInfoStatus status)
            {
                this.Category = cat;
                this.Type = typ;
                this.Value = val;
                this.Status = status;
            }
            public CertificateInfoCategory Category { get; set; }
            public string Type { get; set; }
            public string Value { get; set; }
            public CertificateInfoStatus Status { get; set; }
        }
    }
}
