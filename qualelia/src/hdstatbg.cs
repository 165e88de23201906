using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status;
using qualelia.HD.Status.Properties;

/// <summary>
/// Loads the project of the HD server, the files of its data folder, from a project file (zip) on
/// this computer, or saves it into one. hdstatd (load) or hdstatg (save) picks the project file
/// and lists its files; the user checks the files to copy and OK copies them.
/// </summary>
internal class hdstatbg : Form
{
	/// <summary>
	/// Files of the user accounts and of the server access control: loaded only with the right
	/// to administer the configuration.
	/// </summary>
	private static readonly string[] adminFiles = { "Users", "ServerAccess" };

	private readonly hdstatm server;
	private readonly bool mayLoadAdminFiles;
	private readonly bool mayLoadSettings;
	private readonly CheckedListBox lbFiles = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
	private string projectFile;
	private bool load;

	/// <summary>
	/// The rights say which files may be loaded (the configuration administrator's, the other
	/// settings); saving copies every file. The user login is not needed: the files go through
	/// the session of the info client.
	/// </summary>
	public hdstatbg(hdstatm server, bool adminRight, bool settingsRight, HdUserLoginInfo login)
	{
		this.server = server;
		mayLoadAdminFiles = adminRight;
		mayLoadSettings = settingsRight;
		Size = new Size(400, 360);
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		var btnOk = new Button { Text = "OK" };
		var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(btnCancel);
		buttons.Controls.Add(btnOk);
		Controls.Add(lbFiles);
		Controls.Add(buttons);
		CancelButton = btnCancel;
		btnOk.Click += OnOkClick;
	}

	/// <summary>
	/// Load: asks for the project file and lists the files in it that the rights allow. False
	/// when nothing is to be loaded.
	/// </summary>
	public bool hdstatd()
	{
		load = true;
		Text = Resources.ProjectLoadCaption;
		using (var dialog = new OpenFileDialog { Filter = Resources.ZipFileFilter })
		{
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			projectFile = dialog.FileName;
		}
		try
		{
			using (var zip = new ZipArchive(File.OpenRead(projectFile)))
			{
				foreach (ZipArchiveEntry entry in zip.Entries.Where(item => item.Name.Length > 0))
				{
					bool admin = adminFiles.Any(name => entry.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase));
					if (admin ? mayLoadAdminFiles : mayLoadSettings)
					{
						lbFiles.Items.Add(entry.Name, true);
					}
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		if (lbFiles.Items.Count == 0)
		{
			MessageBox.Show(Resources.UM_Error_InsufficientRights, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Save: asks for the project file and lists the files of the server's data folder. False
	/// when nothing is to be saved.
	/// </summary>
	public bool hdstatg()
	{
		load = false;
		Text = Resources.ProjectSaveCaption;
		using (var dialog = new SaveFileDialog { Filter = Resources.ZipFileFilter, OverwritePrompt = false })
		{
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			projectFile = dialog.FileName;
		}
		List<string> files;
		using (var browser = new HdBrowseClient(((hdstatn)server).hdstatd, ((hdstatn)server).hdstatc))
		{
			files = browser.GetFiles(@"\");
		}
		if (files == null || files.Count == 0)
		{
			MessageBox.Show(Resources.ErrorOccurred, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
		foreach (string file in files)
		{
			lbFiles.Items.Add(Path.GetFileName(file.Replace('\\', '/')), true);
		}
		return true;
	}

	private void OnOkClick(object sender, EventArgs e)
	{
		List<string> files = lbFiles.CheckedItems.Cast<string>().ToList();
		string question = string.Format(load ? Resources.ProjectLoadText : Resources.ProjectSaveText, Path.GetFileNameWithoutExtension(projectFile));
		if (files.Count == 0 || (load || File.Exists(projectFile)) && MessageBox.Show(this, question, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
		{
			return;
		}
		try
		{
			if (load)
			{
				LoadFiles(files);
			}
			else
			{
				SaveFiles(files);
			}
			DialogResult = DialogResult.OK;
		}
		catch (Exception ex)
		{
			MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Uploads each file into the server's data folder, then has the server read its project
	/// files again.
	/// </summary>
	private void LoadFiles(List<string> files)
	{
		using (var zip = new ZipArchive(File.OpenRead(projectFile)))
		{
			foreach (string file in files)
			{
				using (var data = new MemoryStream())
				using (var dialog = new hdcfcz(false, true))
				{
					using (Stream entry = zip.Entries.First(item => item.Name == file).Open())
					{
						entry.CopyTo(data);
					}
					data.Position = 0;
					int id = server.hdstatae(new FileUploadRequest(@"\" + file), dialog);
					if (id < 0 || !server.hdstataf(id))
					{
						throw new Exception(Resources.TransferError + ": " + file);
					}
					dialog.hdcfb(id, data, server);
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						throw new Exception(Resources.TransferError + ": " + file);
					}
				}
			}
		}
		string error;
		using (var configClient = new HdConfigClient(((hdstatn)server).hdstatd, ((hdstatn)server).hdstatc))
		{
			error = configClient.ReloadProjectFiles();
		}
		if (!string.IsNullOrEmpty(error))
		{
			throw new Exception(error);
		}
	}

	/// <summary>
	/// Downloads the files as one zip, which becomes the project file.
	/// </summary>
	private void SaveFiles(List<string> files)
	{
		var request = new ZipDownloadRequest();
		files.ForEach(file => request.Add(new FileDownloadRequest(@"\" + file), @"\"));
		using (var data = new MemoryStream())
		{
			using (var dialog = new hdcfcz(false, true))
			{
				int id = server.hdstatae(request, dialog);
				if (id < 0)
				{
					throw new Exception(Resources.TransferError);
				}
				dialog.hdcfa(id, data);
				if (!server.hdstataf(id) || dialog.ShowDialog(this) != DialogResult.OK)
				{
					throw new Exception(Resources.TransferError);
				}
			}
			File.WriteAllBytes(projectFile, data.ToArray());
		}
	}
}
