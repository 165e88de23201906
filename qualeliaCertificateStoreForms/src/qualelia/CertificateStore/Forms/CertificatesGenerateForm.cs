/*
 * Collects the settings for generating a certificate: name, application URI, lifetime (1 to 240),
 * hash algorithm, password, distinguished-name parts and a list of subject alternative names
 * (SANs). LoadDataSource fills the controls from a GenerateCertificateArgs, and ApplySettings
 * writes them back into one. OnOK checks the URI and the password before closing with
 * DialogResult.OK. The SAN list box is bound to a BindingList. Selecting an entry copies its type
 * and value into the editors, and the editors write straight back into that entry, with
 * bIgnoreChanges suppressing selection handling while the list changes.
 */
using qualelia.CertificateStore.Forms.Utility;
using qualelia.Icons.Gui.All;
using qualelia.Icons.Gui.Standard;
using Ico = qualelia.Icons.Gui.All.Ico;
using Images = qualelia.Icons.Gui.All.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace qualelia.CertificateStore.Forms
{
	partial class CertificatesGenerateForm : Form
	{
		/// <summary>
		/// Index order here is the combo box order. LoadDataSource finds args.Algorithm in this
		/// array, and an algorithm missing from it gives index -1, which leaves nothing selected,
		/// so ApplySettings then keeps args.Algorithm unchanged.
		/// </summary>
		private static readonly HashAlgoItem[] hashAlgos = new HashAlgoItem[]
		{
			new HashAlgoItem(HashAlgorithm.Sha256, "SHA-256"),
			new HashAlgoItem(HashAlgorithm.Sha384, "SHA-384"),
			new HashAlgoItem(HashAlgorithm.Sha512, "SHA-512"),
		};

		/// <summary>
		/// The SAN type combo box is filled from this array, so its indices match positions here,
		/// which lbSANs_SelectedIndexChanged relies on when it looks up a type id.
		/// </summary>
		private static readonly SANType[] sanTypes = SANType.SupportedTypes.Values.ToArray();

		private const int minPassLength = 1;
		private readonly BindingList<CertificateSANDisplayItem> sans = new BindingList<CertificateSANDisplayItem>();
		/// <summary>
		/// True while sans is rebuilt or a SAN is edited, so list box selection events raised by
		/// those changes do not reload the editors.
		/// </summary>
		private bool bIgnoreChanges;

		private class HashAlgoItem
		{
			public HashAlgoItem(HashAlgorithm alg, string displayName)
			{
				Value = alg;
				this.displayName = displayName;
			}

			public HashAlgorithm Value { get; }
			private readonly string displayName;

			public override string ToString()
			{
				return displayName;
			}
		}

		private class SANType
		{
			public SANType(int typeId, string displName)
			{
				TypeId = typeId;
				DisplayName = displName;
			}

			public int TypeId { get; }
			public string DisplayName { get; }

			public override string ToString()
			{
				return DisplayName;
			}

			public static readonly Dictionary<int, SANType> SupportedTypes = new Dictionary<int, SANType>()
			{
				{ (int) CertificateSANType.IPAddress, new SANType((int) CertificateSANType.IPAddress, "IP") },
				{ (int) CertificateSANType.DNSName, new SANType((int) CertificateSANType.DNSName, "DNS") },
			};
		}

		/// <summary>
		/// Writes pass through to the wrapped CertificateSAN. PropertyChanged fires only on an
		/// actual change, which lets the BindingList report the item change so the list box redraws
		/// its text.
		/// </summary>
		private class CertificateSANDisplayItem : INotifyPropertyChanged
		{
			public CertificateSANDisplayItem(CertificateSAN san)
			{
				SAN = san;
			}

			public CertificateSAN SAN { get; }

			public int ID
			{
				get => SAN.ID;
				set
				{
					if (SAN.ID == value)
						return;
					SAN.ID = value;
					OnPropertyChanged(nameof(ID));
				}
			}
			
			public string Value
			{
				get => SAN.Value;
				set
				{
					if (SAN.Value == value)
						return;
					SAN.Value = value;
					OnPropertyChanged(nameof(Value));
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;

			public override string ToString()
			{
				string strID;
				// An id without a supported type is shown as its number, for example "7 - value".
				if (SANType.SupportedTypes.TryGetValue(ID, out SANType type))
					strID = type.DisplayName;
				else
					strID = ID.ToString();
				return strID + " - " + Value;
			}

			private void OnPropertyChanged(string propertyName)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public CertificatesGenerateForm()
		{
			InitializeComponent();
			LoadImages();

			lbSANs.DataSource = sans;
			cbCertAlgorithm.Items.AddRange(hashAlgos);
			cbCertAlgorithm.SelectedIndex = 0;

			cbSANType.Items.AddRange(sanTypes);

			// Advanced DN and SAN fields are shown by default; a caller can switch to the
			// not-supported panel with ShowAdvancedFeatures(false).
			ShowAdvancedFeatures(true);
		}

		private void LoadImages()
		{
			Icon = Ico.Certificate();
			btAddSAN.Image = Images.Plus(16);
			btRemoveSAN.Image = Images.Delete(16);
		}

		public void ShowAdvancedFeatures(bool bShowAdvancedFeatures)
		{
			pnlAdvanced.Visible = bShowAdvancedFeatures;
			pnlAdvancedNotSupported.Visible = !bShowAdvancedFeatures;
		}

		private bool CheckPassword()
		{
			return tbPassword.Password.Length >= minPassLength;
		}

		private bool CheckUri()
		{
			string str = tbAppUri.Text;
			// An empty URI is accepted.
			if (string.IsNullOrEmpty(str))
				return true;
			if (Uri.TryCreate(str, UriKind.Absolute, out _))
				return true;
			// The caption is label2's text with colons removed. Clearing the box makes the next
			// check pass as empty.
			MessageBox.Show(this, string.Format(Properties.Resources.InvalidAppUri, tbAppUri.Text), label2.Text.Replace(":", ""),
				MessageBoxButtons.OK, MessageBoxIcon.Error);
			tbAppUri.Text = "";
			return false;
		}

		public void LoadDataSource(GenerateCertificateArgs args)
		{
			tbCertName.Text = args.CertificateName;
			tbAppUri.Text = args.ApplicationUri;
			// Clamps into the control's range: a lifetime of 0 becomes 1 and 500 becomes 240.
			numLifeTime.Value = Math.Min(Math.Max(numLifeTime.Minimum, args.Lifetime), numLifeTime.Maximum);
			cbCertAlgorithm.SelectedIndex = Array.FindIndex(hashAlgos, el => el.Value == args.Algorithm);
			if (args.DistinguishedName != null)
			{
				// Only O, OU, L, ST and C are read here; the common name comes from tbCertName
				// instead.
				Org.BouncyCastle.Asn1.X509.X509Name x509Name = new Org.BouncyCastle.Asn1.X509.X509Name(args.DistinguishedName);
				tbDNOrg.Text = Certificate.GetCertificateAttribute(x509Name, Org.BouncyCastle.Asn1.X509.X509Name.O);
				tbDNOrgUnit.Text = Certificate.GetCertificateAttribute(x509Name, Org.BouncyCastle.Asn1.X509.X509Name.OU);
				tbDNLoc.Text = Certificate.GetCertificateAttribute(x509Name, Org.BouncyCastle.Asn1.X509.X509Name.L);
				tbDNState.Text = Certificate.GetCertificateAttribute(x509Name, Org.BouncyCastle.Asn1.X509.X509Name.ST);
				tbDNCountry.Text = Certificate.GetCertificateAttribute(x509Name, Org.BouncyCastle.Asn1.X509.X509Name.C);
			}

			// Clearing the selection afterwards lets lbSANs_SelectedIndexChanged, if it fires,
			// blank the SAN editors.
			bIgnoreChanges = true;
			sans.Clear();
			if (args.GetSubjectAlternativeNames(out CertificateExtension_SAN sAN))
			{
				foreach (var san in sAN.SANs)
					sans.Add(new CertificateSANDisplayItem(san));
			}
			bIgnoreChanges = false;
			lbSANs.SelectedIndex = -1;
			UpdateControlVisibility();
		}

		public void ApplySettings(GenerateCertificateArgs args)
		{
			// Commas become underscores, since the DN below is joined with commas: "A,B" is stored
			// as "A_B", and CN uses this altered name.
			args.CertificateName = tbCertName.Text.Replace(',', '_');
			args.ApplicationUri = tbAppUri.Text;
			args.Lifetime = (int)numLifeTime.Value;
			HashAlgoItem hashAlgo = (HashAlgoItem)cbCertAlgorithm.SelectedItem;
			if (hashAlgo != null)
				args.Algorithm = hashAlgo.Value;
			// The key size is fixed here whatever the incoming args held.
			args.KeySize = 2048;
			// args.Password receives the output of
			// CertificateStoreSerializer.Crypt.EncryptWithTime, not the text as typed.
			args.Password = CertificateStoreSerializer.Crypt.EncryptWithTime(tbPassword.Password);
			// DN
			List<string> partsList = new List<string>();
			AddDNPart("CN", GenerateCertificateArgs.FormatDNPart(args.CertificateName), partsList);
			AddDNPart("OU", GenerateCertificateArgs.FormatDNPart(tbDNOrgUnit.Text), partsList);
			AddDNPart("O",	GenerateCertificateArgs.FormatDNPart(tbDNOrg.Text), partsList);
			AddDNPart("L",	GenerateCertificateArgs.FormatDNPart(tbDNLoc.Text), partsList);
			AddDNPart("ST", GenerateCertificateArgs.FormatDNPart(tbDNState.Text), partsList);
			AddDNPart("C",	GenerateCertificateArgs.FormatDNPart(tbDNCountry.Text), partsList);
			// Parts keep the order CN, OU, O, L, ST, C, and empty ones are skipped. With only a
			// name and a country filled in, the result has two parts, CN then C.
			args.DistinguishedName = string.Join(",", partsList);
			// SANs
			if (!args.GetSubjectAlternativeNames(out var san))
			{
				san = new CertificateExtension_SAN();
				args.Extensions.Add(san);
			}
			// The extension's SAN list is replaced entirely, reusing an existing extension or
			// adding a new one.
			san.SANs = sans.Select(el => el.SAN).ToList();
		}

		private static void AddDNPart(string id, string dnPart, List<string> partsList)
		{
			if (!string.IsNullOrEmpty(dnPart))
				partsList.Add(id + "=" + dnPart);
		}

		private void OnOK(object sender, EventArgs e)
		{
			// URI is checked first. A too-short password opens tbPassword.Edit() once, and the
			// dialog closes only if the password is then long enough.
			if (!CheckUri())
				return;
			if (!CheckPassword())
			{
				MessageBox.Show(this, Properties.Resources.CertificateEmptyPasswordNotAllowed, Text,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				tbPassword.Edit();
				if (!CheckPassword())
					return;
			}

			DialogResult = DialogResult.OK;
		}

		private void OnCancel(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private bool TbPassword_ValidatePasswordEvent(object sender, string password, out string errorMessage)
		{
			var valid = !string.IsNullOrEmpty(password);
			if (valid)
			{
				errorMessage = null;
				return valid;
			}
			errorMessage = Properties.Resources.CertificateEmptyPasswordNotAllowed;
			return valid;
		}

		private void TbAppUri_Leave(object sender, EventArgs e)
		{
			// No check when focus moved to Cancel, so cancelling raises no URI error.
			if (ActiveControl != btCancel)
				CheckUri();
		}

		private void btAddSAN_Click(object sender, EventArgs e)
		{
			sans.Add(new CertificateSANDisplayItem(new CertificateSAN((int)CertificateSANType.IPAddress, "0.0.0.0")));
			lbSANs.SelectedIndex = sans.Count - 1;
			if (sans.Count == 1)
				lbSANs_SelectedIndexChanged(sender, e);
			UpdateControlVisibility();
		}

		private void btRemoveSAN_Click(object sender, EventArgs e)
		{
			var idx = lbSANs.SelectedIndex;
			if (idx < 0 || idx >= sans.Count)
				return;
			sans.RemoveAt(idx);
			// When a later item slides into the removed index, the selection index does not change
			// and raises no event, so the editors are refreshed by hand.
			if (idx == lbSANs.SelectedIndex)
				lbSANs_SelectedIndexChanged(sender, e);
			UpdateControlVisibility();
		}

		private void lbSANs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bIgnoreChanges)
				return;
			UpdateControlVisibility();
			var selectedItem = lbSANs.SelectedItem;
			if (selectedItem is not CertificateSANDisplayItem item)
			{
				cbSANType.SelectedIndex = -1;
				tbSANValue.Text = "";
				return;
			}
			// An unsupported id gives -1 and leaves the type box empty.
			cbSANType.SelectedIndex = Array.FindIndex(sanTypes, 0, el => el.TypeId == item.ID);
			tbSANValue.Text = item.Value;
		}

		private void tbSANValue_TextChanged(object sender, EventArgs e)
		{
			if (lbSANs.SelectedItem is not CertificateSANDisplayItem item)
				return;
			bIgnoreChanges = true;
			// Setting Value raises PropertyChanged, and the list box redraws that entry.
			item.Value = tbSANValue.Text;
			bIgnoreChanges = false;
		}

		private void cbSANType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lbSANs.SelectedItem is not CertificateSANDisplayItem item)
				return;
			if (cbSANType.SelectedItem is SANType sanType)
			{
				bIgnoreChanges = true;
				item.ID = sanType.TypeId;
				bIgnoreChanges = false;
			}
		}

		private void UpdateControlVisibility()
		{
			// Type and value editors are usable once at least one SAN exists; Remove needs a
			// selected entry.
			var enabled = sans.Count > 0;
			cbSANType.Enabled = enabled;
			tbSANValue.Enabled = enabled;
			btRemoveSAN.Enabled = lbSANs.SelectedIndex >= 0;
		}
	}
}
