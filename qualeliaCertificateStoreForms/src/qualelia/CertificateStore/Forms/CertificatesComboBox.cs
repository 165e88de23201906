/*
 * Certificate picker built on a DevExpress image combo box that lists the certificates meeting its
 * Target's requirements. It adds fixed entries for none, a missing certificate, creating one and
 * managing the store. Choosing a certificate writes its thumbprint into Target and, when a
 * registry suffix was given, into a profile value keyed by the target's display name. The list is
 * rebuilt when Target changes, before each popup and after generation, with bIgnore suppressing
 * selection handling during the rebuild. SetControlsHost must run before Target is set, because
 * the rebuild reads certificates through the adapter it creates; without it the rebuild throws and
 * is only logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Extensions.Logging;
using Org.BouncyCastle.Asn1.X509;
using qualelia.Icons.Gui.All;
using qualelia.Icons.Gui.Standard;
using Images = qualelia.Icons.Gui.All.Images;
using qualelia.Utilities;
using qualelia.Utilities.Interfaces;
using qualelia.CertificateStore.Forms.Properties;

namespace qualelia.CertificateStore.Forms
{
    public class CertificatesComboBox : ImageComboBoxEdit
    {
        private ICertificateInfo target;
        /// <summary>
        /// True while SetPossibleCertificates rebuilds the items, so selection changes made by the
        /// rebuild are not treated as user choices.
        /// </summary>
        private bool bIgnore;

        private readonly ImageComboBoxItem icbi_NoCert;
        private readonly ImageComboBoxItem icbi_UnknownCert;
        private readonly ImageComboBoxItem icbi_CreateCert;
        private readonly ImageComboBoxItem icbi_ManageCerts;

        private static readonly ImageList imgList;
        /// <summary>
        /// Indexes into imgList; they must match the order in which LoadImgList adds images.
        /// </summary>
        private const int imgCertificate = 0, imgNew = 1, imgManageCerts = 2, imgUnavailable = 3, imgNone = 4;

        private const string registrySection = @"Certificates\ComboBox";

        private IProfiler profiler;

        private CertificateManagerAdapter managerAdapter;
        private ICertificateControlsHost host;
        private string registrySuffix;

        /// <summary>
        /// Runs once for the type; at design time the assembly resolver is initialized before the
        /// shared image list is filled.
        /// </summary>
        static CertificatesComboBox()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                DesignModeAssemblyResolver.Instance.Initialize();
            imgList = new ImageList
            {
                ImageSize = new Size(16, 16),
                TransparentColor = Color.Transparent,
                ColorDepth = ColorDepth.Depth32Bit
            };
            LoadImgList();
        }

        private static void LoadImgList()
        {
            imgList.Images.Add(Images.Certificate(16));
            imgList.Images.Add(Images.CertificateNew(16));
            imgList.Images.Add(Images.CertificateMultiple(16));
            imgList.Images.Add(Images.CertificateRemove(16));
            imgList.Images.Add(qualelia.Icons.Gui.Standard.Images.Delete(16));
            imgList.Images.Add(Images.Certificate(16));
        }

        public CertificatesComboBox()
        {
            // All instances share the one static image list.
            Properties.SmallImages = imgList;

            icbi_NoCert = new ImageComboBoxItem(Resources.CertificatesComboboxItemNone, imgNone);
            icbi_UnknownCert = new ImageComboBoxItem(Resources.CertificatesComboboxItemRemoved, imgUnavailable);
            icbi_CreateCert = new ImageComboBoxItem(Resources.CertificatesComboboxItemCreate, imgNew);
            icbi_ManageCerts = new ImageComboBoxItem(Resources.CertificatesComboboxItemManage, imgManageCerts);
            BeforePopup += OnBeforePopup;
            SelectedIndexChanged += OnSelectedIndexChanged;
        }

        public ICertificateInfo Target
        {
            get => target;
            set
            {
                // Assigning the same instance again does not refresh anything. A new target
                // enables the control unless it is read-only and then rebuilds the list, while
                // null disables the control.
                if (ReferenceEquals(target, value))
                    return;
                target = value;
                if (target != null)
                {
                    Enabled = !IsReadOnly;
                    SetPossibleCertificates();
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        /// <summary>
        /// With no host the control counts as read-only, so it stays disabled and never writes a
        /// thumbprint.
        /// </summary>
        private bool IsReadOnly => host == null || host.IsReadOnly;

        /// <summary>
        /// Profile value name: DisplayName Server with suffix _tls gives Server_tls; used only when
        /// registrySuffix is not null.
        /// </summary>
        private string RegistryEntry => Target.DisplayName + registrySuffix;

        /// <summary>
        /// Swaps a placeholder for a new combo box with the same anchor, location, size and tab
        /// index, then disposes the placeholder. The profiler uses the proxy's application name, or
        /// a fixed name when there is none.
        /// </summary>
        public static CertificatesComboBox ReplaceCombobox(Control cbDummy, ICertificateControlsHost host, string registrySuffix = null)
        {
            var c = new CertificatesComboBox
            {
                Anchor = cbDummy.Anchor,
                Location = cbDummy.Location,
                Size = cbDummy.Size,
                TabIndex = cbDummy.TabIndex,
            };
            c.SetControlsHost(host);
            c.registrySuffix = registrySuffix;
            c.profiler = new Profiler(host?.CertificateManagerProxy?.ApplicationName ?? "brameDex", true);
            cbDummy.Parent.Controls.Add(c);
            cbDummy.Parent.Controls.Remove(cbDummy);
            cbDummy.Dispose();
            return c;
        }

        public void SetControlsHost(ICertificateControlsHost host)
        {
            this.host = host;
            managerAdapter = new CertificateManagerAdapter(host?.CertificateManagerProxy);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Setting Enabled back to false re-enters this override for the disabled state before
            // the base handler runs.
            if (Enabled && IsReadOnly)
                Enabled = false;
            base.OnEnabledChanged(e);
        }

        private void SetPossibleCertificates()
        {
            bIgnore = true;
            try
            {
                // On failure the current items stay as they are and the message is logged at debug
                // level.
                if (!managerAdapter.GetCertificates(out var msg, out var certs))
                {
                    if (!string.IsNullOrEmpty(msg))
                        host?.Logger?.LogDebug("Error retrieving certificates: " + msg);
                    return;
                }
                // Keeps only certificates meeting Target's requirements; the unfiltered list is
                // also handed to each check.
                certs = certs?.Where(c => c.MeetsRequirements(Target.CertificateRequirements, out _, certs))
                      .ToList();
                if (certs == null)
                    return;
                Properties.Items.Clear();
                Properties.Items.Add(icbi_NoCert);
                var cert = Target.Thumbprint;
                // A stored thumbprint is restored only when Target's thumbprint is empty, a suffix
                // is set and the control is editable; the value read, even null, is written into
                // Target.
                if (registrySuffix != null && string.IsNullOrEmpty(cert) && !IsReadOnly)
                    Target.Thumbprint = cert = profiler.ReadProfileString(registrySection, RegistryEntry, null);
                // None sits at index 0, so a match at certs[2] selects 3. A thumbprint not in the
                // list adds the removed placeholder at 1 and selects it, and an empty thumbprint
                // selects None.
                var idx = -1;
                if (!string.IsNullOrEmpty(cert))
                {
                    for (int i = 0; i < certs.Count; i++)
                    {
                        if (certs[i].Thumbprint == cert)
                        {
                            idx = i;
                            break;
                        }
                    }
                    if (idx == -1)
                    {
                        Properties.Items.Add(icbi_UnknownCert);
                        idx = 1;
                    }
                    else
                        idx++;
                }
                else
                {
                    idx = 0;
                }
                // Each certificate shows its subject CN and its expiry as a short date in
                // parentheses, and carries its thumbprint as the item value.
                Properties.Items.AddRange(
                    certs
                    .Select(v => new ImageComboBoxItem(
                        $@"{Certificate.GetCertificateAttribute(v.Cert.SubjectDN, X509Name.CN)} ({v.Cert.NotAfter:d})", v.Thumbprint, imgCertificate))
                    .ToArray());
                // Create is offered only when the proxy supports generation; Manage is always
                // appended last.
                if (managerAdapter.IsFeatureSupported(CertificateManagerFeature.GenerateCertificate, out _))
                    Properties.Items.Add(icbi_CreateCert);
                Properties.Items.Add(icbi_ManageCerts);
                // Set while bIgnore is still true, so restoring the selection writes nothing back
                // to Target or the profile.
                SelectedIndex = idx;
            }
            catch (Exception ex)
            {
                host?.Logger?.LogDebug(@"Error retrieving certificates: " + ex.Message);
            }
            finally
            {
                bIgnore = false;
            }
        }

        private void OnBeforePopup(object sender, EventArgs e)
        {
            // Rebuilding before every popup picks up certificates added or removed since the last
            // refresh.
            SetPossibleCertificates();
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while read-only or during a rebuild. Fixed items are recognized by
            // reference, and any other item is a certificate whose Value is its thumbprint.
            if (IsReadOnly || bIgnore)
                return;
            if (SelectedItem is ImageComboBoxItem comboBoxItem)
            {
                if (ReferenceEquals(comboBoxItem, icbi_NoCert))
                {
                    SetThumbprint(null);
                }
                else if (ReferenceEquals(comboBoxItem, icbi_UnknownCert))
                {
                    SetThumbprint((string)icbi_UnknownCert.Value);
                }
                else if (ReferenceEquals(comboBoxItem, icbi_CreateCert))
                {
                    GenerateCertificate();
                }
                else if (ReferenceEquals(comboBoxItem, icbi_ManageCerts))
                {
                    host?.ManageCertificates();
                }
                else
                {
                    SetThumbprint((string)comboBoxItem.Value);
                }
            }
        }

        private void SetThumbprint(string tp)
        {
            if (IsReadOnly)
                return;
            Target.Thumbprint = tp;
            if (registrySuffix != null)
            {
                // An empty thumbprint deletes the profile value instead of storing an empty
                // string.
                if (string.IsNullOrEmpty(tp))
                    profiler.DeleteValue(registrySection, RegistryEntry);
                else
                    profiler.WriteProfileString(registrySection, RegistryEntry, tp);
            }
        }

        private void GenerateCertificate()
        {
            if (IsReadOnly)
                return;
            try
            {
                var newCert = CertificatesGrid.GenerateCertificate(managerAdapter);

                // Selecting None here also fires OnSelectedIndexChanged, which clears Target's
                // thumbprint and, with a suffix, the profile value.
                if (newCert == null)
                {
                    SelectedIndex = 0;
                    return;
                }
                Target.Thumbprint = newCert.Thumbprint;
                // When the target needs authentication, the new certificate is enabled for it. A
                // failure there is shown, but the thumbprint stays on Target and the list is still
                // refreshed.
                if (Target.CertificateRequirements.HasFlag(CertificateRequirement.Authenticate))
                {
                    try
                    {
                        CertificatesGrid.AllowAuthenticationForCertificate(managerAdapter, newCert);    
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, Resources.ToggleCertAuthenticateFailed + " " + ex.Message,
                            Resources.ToggleCertAuthenticateCaption, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }

                // The rebuild selects the new thumbprint, or the removed placeholder if it fails
                // the requirements, without firing the selection handler.
                SetPossibleCertificates();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format(Resources.GenerateCertificateFailed, ex.Message),
                              Resources.GenerateCertificateCaption, MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
              
                // Falling back to None clears the thumbprint through the selection handler, as in
                // the null case above.
                SelectedIndex = 0;
            }
        }
    }
}
