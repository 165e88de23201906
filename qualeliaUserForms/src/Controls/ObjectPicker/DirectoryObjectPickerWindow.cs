using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace qualelia.User.Forms.Controls.ObjectPicker
{
	/// <summary>
	/// A user or group chosen in the object picker.
	/// </summary>
	public class DirectoryObject
	{
		public DirectoryObject(string domain, string logonName, string objectClass, byte[] sid)
		{
			Domain = domain;
			LogonName = logonName;
			Class = objectClass;
			SID = sid;
		}

		public string Domain { get; }

		public string LogonName { get; }

		public string Class { get; }

		public byte[] SID { get; }
	}

	/// <summary>
	/// Picks users and groups from the directory. It searches the domain of TargetComputerName, or
	/// without one the domain this computer is joined to (in the global catalog when DefaultScope
	/// says so), for accounts whose name starts with the typed text.
	/// </summary>
	public class DirectoryObjectPickerWindow : Form
	{
		private readonly TextBox tbSearch = new TextBox { Dock = DockStyle.Fill };
		private readonly ListView lvResults = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };

		public DirectoryObjectPickerWindow()
		{
			Text = "Select users or groups";
			StartPosition = FormStartPosition.CenterParent;
			Width = 480;
			Height = 360;

			var btSearch = new Button { Text = "Search", Dock = DockStyle.Right };
			btSearch.Click += (s, e) => Search();
			var top = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(4, 2, 4, 2) };
			top.Controls.Add(tbSearch);
			top.Controls.Add(btSearch);

			lvResults.Columns.Add("Name", 160);
			lvResults.Columns.Add("Domain", 160);
			lvResults.Columns.Add("Class", 100);

			var btOK = new Button { Text = "OK", Dock = DockStyle.Right };
			btOK.Click += (s, e) =>
			{
				SelectedObjects = lvResults.SelectedItems.Cast<ListViewItem>().Select(i => (DirectoryObject)i.Tag).ToArray();
				DialogResult = DialogResult.OK;
			};
			var btCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
			bottom.Controls.Add(btOK);
			bottom.Controls.Add(btCancel);

			Controls.Add(lvResults);
			Controls.Add(top);
			Controls.Add(bottom);
			AcceptButton = btSearch;
			CancelButton = btCancel;
		}

		public ADScope.Scope AllowedScope { get; set; }

		public ADScope.Scope DefaultScope { get; set; }

		public ADScope.ObjectType AllowedObjects { get; set; }

		public bool AllowMultiObjectSelection { get; set; }

		/// <summary>
		/// The computer whose domain is searched; empty means the domain this computer is joined to.
		/// </summary>
		public string TargetComputerName { get; set; }

		public bool TargetComputerIsDC { get; set; }

		/// <summary>
		/// Account the search binds with; empty means the current user.
		/// </summary>
		public string UserName { get; set; }

		public string Password { get; set; }

		public DirectoryObject[] SelectedObjects { get; private set; } = new DirectoryObject[0];

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			lvResults.MultiSelect = AllowMultiObjectSelection;
		}

		private void Search()
		{
			lvResults.Items.Clear();
			try
			{
				foreach (var obj in FindObjects(tbSearch.Text.Trim()))
					lvResults.Items.Add(new ListViewItem(new[] { obj.LogonName, obj.Domain, obj.Class }) { Tag = obj });
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private List<DirectoryObject> FindObjects(string namePrefix)
		{
			string server = TargetComputerName;
			bool isInDomain;
			string joinName;
			if (string.IsNullOrEmpty(server) && ADGetInfo.GetJoinInfo(out isInDomain, out joinName) && isInDomain)
				server = joinName;
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("This computer is not joined to a domain, and no domain controller is configured.");

			string path = ((DefaultScope & ADScope.Scope.GlobalCatalog) != 0 ? "GC://" : "LDAP://") + server;
			var kinds = new List<string>();
			if ((AllowedObjects & ADScope.ObjectType.Users) != 0)
				kinds.Add("(&(objectCategory=person)(objectClass=user))");
			if ((AllowedObjects & ADScope.ObjectType.Groups) != 0)
				kinds.Add("(objectClass=group)");
			string name = EscapeFilterValue(namePrefix);
			string filter = "(&(|" + string.Concat(kinds) + ")(|(sAMAccountName=" + name + "*)(cn=" + name + "*)))";

			var result = new List<DirectoryObject>();
			using (var root = string.IsNullOrEmpty(UserName) ? new DirectoryEntry(path) : new DirectoryEntry(path, UserName, Password))
			using (var searcher = new DirectorySearcher(root, filter, new[] { "sAMAccountName", "objectSid", "objectClass", "distinguishedName" }))
			using (var found = searcher.FindAll())
			{
				foreach (SearchResult item in found)
				{
					var classes = item.Properties["objectClass"];
					result.Add(new DirectoryObject(
						ADHelper.ParseDomainFromDistinguishedName(item.Properties["distinguishedName"][0] as string),
						item.Properties["sAMAccountName"][0] as string,
						classes[classes.Count - 1] as string,
						SidBytes(item.Properties["objectSid"][0])));
				}
			}
			return result;
		}

		/// <summary>
		/// The bytes of a SID as found. Mono hands binary values over as UTF-8 text, which keeps the
		/// bytes only where they form valid UTF-8 (no replacement character).
		/// </summary>
		private static byte[] SidBytes(object value)
		{
			var text = value as string;
			if (text == null)
				return (byte[])value;
			if (text.IndexOf('\uFFFD') >= 0)
				throw new NotSupportedException("The directory's SID arrived as text with bytes lost (as Mono reads binary values).");
			return Encoding.UTF8.GetBytes(text);
		}

		/// <summary>
		/// Escapes the characters an LDAP filter value may not hold as they are, e.g. "a*b" gives "a\2ab".
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}
	}
}
