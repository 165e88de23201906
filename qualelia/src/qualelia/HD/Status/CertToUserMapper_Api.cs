/*
 * Adds a column to the certificate grid that marks the certificate whose thumbprint matches
 * ApiConfig.Certificate, shown with an icon, a blue indicator and a tooltip suffix. A certificate
 * becomes the API certificate through the toolbar button or the confirmed OnSet path; both end in
 * SetApiCert, which stores the thumbprint and repaints the rows. Nothing is marked or changed
 * while ApiConfig is null.
 */
using qualelia;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using DevExpress.XtraGrid;

namespace qualelia.HD.Status
{
	/// <summary>
	/// Helper class to add qualeliaHD-API column to certificate view.
	/// </summary>
	class CertToUserMapper_Api : CertToUserMapper
	{
		public CertToUserMapper_Api()
		{
			m_colCaption = "qualeliaHD-API";
			m_apiImage = Resources.api;
			// The button acts on the selected CurrentCert directly, skipping the Yes/No
			// confirmation that OnSet asks for.
			var tsb = new ToolStripButton(m_apiImage);
			tsb.ToolTipText = Resources.makethiscertificateused;
			tsb.Click += OnSetApiClick;
			m_toolStrip.Items.Add(tsb);
		}

		public HdApiConfig ApiConfig { get; set; }
		public qualelia.HD.Common.HdCertificate CurrentApiCert { get; private set; }

		/// <summary>
		/// Thumbprints are compared case-insensitively; the matching row is painted blue and
		/// non-matching rows get the base drawing.
		/// </summary>
		protected override void OnCustomDrawIndicator(HdCertificate item, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			if (ApiConfig != null 
				&& String.Compare(item.Certificate.Thumbprint, ApiConfig.Certificate, true) == 0)
			{
				e.Appearance.ForeColor = Color.Blue;
				// CurrentApiCert is only updated here, so it reflects the last painted matching
				// row.
				CurrentApiCert = item;
			}
			else
				base.OnCustomDrawIndicator(item, e);
		}

		protected override void OnCalcCustomTooltip(HdCertificate item, ref string tooltip)
		{
			if (ApiConfig == null) return;
			if (String.Compare(item.Certificate.Thumbprint, ApiConfig.Certificate, true) == 0)
				tooltip += "; " + Resources.thisistheactiveaspnetwebapicertificate;
		}

		/// <summary>
		/// Only a Yes answer stores the certificate; No leaves the config unchanged.
		/// </summary>
		protected override void OnSet(HdCertificate c)
		{
			var dlgres = MessageBox.Show(this, Resources.makethiscertrusedbyhdserver,
				Resources.replaceused, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (DialogResult.Yes == dlgres)
				SetApiCert(c);
		}

		protected override void OnItemRemoved(object sender, EventArgs e)
		{
			// removed certificate was the API certificate: clear it from the settings
			if (ApiConfig != null && CurrentCert.Certificate.Thumbprint == ApiConfig.Certificate)
			{
				CurrentApiCert = null;
				ApiConfig.Certificate = null;
			}
			base.OnItemRemoved(sender, e);
		}

		/// <summary>
		/// Returns a one-element array: the API image for the matching certificate, otherwise a
		/// null entry; a null array when there is no config or certificate.
		/// </summary>
		protected override Image[] OnCreateSingleImage(HdCertificate item)
		{
			if (ApiConfig == null || item == null || item.Certificate == null)
				return null;
			List<Image> ret = new List<Image>();
			if (String.Compare(item.Certificate.Thumbprint, ApiConfig.Certificate, true) == 0)
				ret.Add(m_apiImage);
			else
				ret.Add(null);
			return ret.ToArray();
		}


		void OnSetApiClick(object o, EventArgs e)
		{
			SetApiCert(CurrentCert);
		}

		/// <summary>
		/// Requires a private key and a loaded certificate; each failure or exception is reported
		/// in a message box instead of being thrown.
		/// </summary>
		void SetApiCert(HdCertificate c)
		{
			if (ApiConfig == null) return;
			if (c == null) return;
			try
			{
				if (!c.HasPrivateKey)
					MessageBox.Show(this, Resources.nouseablecertfound, Resources.nouseablecerttitle,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				else if (c.Certificate == null)
					MessageBox.Show(this, Resources.thiscertisnotvalid, Resources.retrieveusageinfofailed,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
				{
					ApiConfig.Certificate = c.Certificate.Thumbprint;
					// Invalidating forces the indicator, image and tooltip handlers to run again
					// against the new thumbprint.
					m_viewReceptors.InvalidateRows();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Resources.retrieveusageinfofailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		Image m_apiImage;
	}
}
