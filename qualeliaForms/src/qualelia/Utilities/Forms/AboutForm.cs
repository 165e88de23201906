/*
 * Builds a fixed, auto-sized dialog whose controls are all made in the constructor, and the
 * properties only write into them. Setting a licence file stores the path and shows or hides its
 * link. Clicking the link later hands that stored path to OpenFile, which starts a viewer and
 * reports any failure.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace qualelia.Utilities.Forms
{
	/// <summary>
	/// About box: the product picture, name and version, up to three caption/value lines (e.g.
	/// version, licence number, customer) and links that open the licence files.
	/// </summary>
	public class AboutForm : Form
	{
		private readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(64, 64) };
		private readonly Label productLabel = new Label { AutoSize = true };
		/// <summary>
		/// Caption1 to Caption3 and Value1 to Value3 read and write elements 0 to 2, so both arrays
		/// must stay at length three.
		/// </summary>
		private readonly Label[] captions = new Label[3];
		private readonly Label[] values = new Label[3];
		private readonly LinkLabel licenseLink = new LinkLabel { AutoSize = true, Visible = false };
		private readonly LinkLabel thirdPartyLink = new LinkLabel { AutoSize = true, Visible = false };
		private string licenseFile;
		private string thirdPartyFile;

		public AboutForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Padding = new Padding(10);
			productLabel.Font = new Font(Font, FontStyle.Bold);

			// The grid has three columns. The picture fills column 0 over rows 0 to 4, and the
			// bold product name spans columns 1 and 2 in row 0. The caption and value pairs take
			// rows 1 to 3, the links take row 4, and OK sits in column 2 of row 5.
			var table = new TableLayoutPanel { AutoSize = true, ColumnCount = 3, Dock = DockStyle.Fill };
			table.Controls.Add(picture, 0, 0);
			table.SetRowSpan(picture, 5);
			table.Controls.Add(productLabel, 1, 0);
			table.SetColumnSpan(productLabel, 2);
			for (int i = 0; i < 3; i++)
			{
				captions[i] = new Label { AutoSize = true };
				values[i] = new Label { AutoSize = true };
				table.Controls.Add(captions[i], 1, i + 1);
				table.Controls.Add(values[i], 2, i + 1);
			}
			table.Controls.Add(licenseLink, 1, 4);
			table.Controls.Add(thirdPartyLink, 2, 4);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
			table.Controls.Add(ok, 2, 5);
			Controls.Add(table);
			AcceptButton = ok;
			// Making OK the cancel button too lets Escape close the form, and either way
			// ShowDialog returns DialogResult.OK.
			CancelButton = ok;

			// The handlers read the file fields only when a link is clicked, so the paths may be
			// set after construction.
			licenseLink.LinkClicked += (s, e) => OpenFile(licenseFile);
			thirdPartyLink.LinkClicked += (s, e) => OpenFile(thirdPartyFile);
		}

		public string ProductNameAndVersion
		{
			get { return productLabel.Text; }
			set { productLabel.Text = value; Text = value; }
		}

		public Image ProductIcon
		{
			get { return picture.Image; }
			set { picture.Image = value; }
		}

		public string Caption1 { get { return captions[0].Text; } set { captions[0].Text = value; } }
		public string Caption2 { get { return captions[1].Text; } set { captions[1].Text = value; } }
		public string Caption3 { get { return captions[2].Text; } set { captions[2].Text = value; } }
		public string Value1 { get { return values[0].Text; } set { values[0].Text = value; } }
		public string Value2 { get { return values[1].Text; } set { values[1].Text = value; } }
		public string Value3 { get { return values[2].Text; } set { values[2].Text = value; } }

		/// <summary>The product's licence file; its link shows the file name.</summary>
		public string QualeliaLicenseFile
		{
			get { return licenseFile; }
			set { licenseFile = value; ShowLink(licenseLink, value); }
		}

		/// <summary>The file listing the licences of third-party parts.</summary>
		public string ThirdPartyLicensesFile
		{
			get { return thirdPartyFile; }
			set { thirdPartyFile = value; ShowLink(thirdPartyLink, value); }
		}

		private static void ShowLink(LinkLabel link, string file)
		{
			// Only the file name is shown, so a path ending in docs/license.txt shows license.txt;
			// a null or empty path hides the link.
			link.Text = string.IsNullOrEmpty(file) ? string.Empty : Path.GetFileName(file);
			link.Visible = !string.IsNullOrEmpty(file);
		}

		private void OpenFile(string file)
		{
			try
			{
				// Mono's shell start runs no viewer for a document: there the desktop's opener does
				Process.Start(Type.GetType("Mono.Runtime") != null ? new ProcessStartInfo("xdg-open", "\"" + file + "\"") : new ProcessStartInfo(file));
			}
			catch (Exception ex)
			{
				// Any failure to start the viewer, such as a missing file, is shown in a message
				// box titled with the form's caption and does not leave the click handler.
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
