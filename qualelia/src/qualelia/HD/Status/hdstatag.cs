/*
 * Shows the state of an SNMP agent reached through the static Server property: its port, a
 * coloured status text, its engine ID, a grid of clients and a fixed tree of OIDs. The value of a
 * tree node is fetched from the server when the node is selected. hdstata blanks the panel, and
 * hdstatc fills it from one SnmpInfo snapshot. A forced hdstatc also builds the tree, which
 * hdstata empties again. Tree node keys are format strings that ShowNodeInfo completes with the
 * root OID before it queries the server. The toolbar buttons edit the agent settings, download the
 * MIB files as a zip into a chosen folder, and clear the client list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Common;
using static qualelia.HD.Common.PdaClientUser;
using qualelia.HD.Common.Status;
using SnmpClientInfo = qualelia.HD.Common.Status.SnmpClientInfo;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;
using SnmpInfo = qualelia.HD.Common.Status.SnmpInfo;
using SnmpValue = qualelia.HD.Common.Status.SnmpValue;
using qualelia.HD.Common.Zip;
using qualelia.HD.Status.Properties;
using AllImages = qualelia.Icons.Gui.All.Images;
using StandardImages = qualelia.Icons.Gui.Standard.Images;

namespace qualelia.HD.Status
{
	public class hdstatag : UserControl
	{
		private const string RootOid = "1.3.6.1.4.1.45120";

		/// <summary>
		/// These values match the image positions in the ImageList built in the constructor.
		/// BuildTree and OnTreeExpandCollapse pass the same numbers as literals, so reordering the
		/// AddRange call there changes which icon each index shows.
		/// </summary>
		private const int ImageFolder = 0;

		private const int ImageFolderOpen = 1;

		private const int ImageTable = 2;

		private const int ImageValue = 3;

		/// <summary>
		/// Holds the rows behind gridClients. Its LastMessageDate values are converted to local
		/// time as they are copied in from SnmpInfo.Clients.
		/// </summary>
		private readonly List<SnmpClientInfo> clients;

		private IContainer components;

		private ToolStrip toolStrip;

		private ToolStripSeparator toolStripSeparator7;

		private ToolStripButton btnMib;

		private ToolStripSeparator toolStripSeparator8;

		private GroupBox gbClients;

		private ToolStripButton btnClear;

		private ToolStripSeparator toolStripSeparator1;

		private GroupBox gbServer;

		private Label label2;

		private Label label1;

		protected GridControl gridClients;

		protected GridView viewClients;

		protected GridColumn colAddress;

		protected GridColumn colProtocol;

		protected GridColumn colMsgCount;

		protected GridColumn colLastMessage;

		private Label lblStatus;

		private ToolTip toolTip;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripButton btnConfig;

		private Label lblPort;

		/// <summary>
		/// Its Interval is set to 2000 ms in InitializeComponent. Each tick only repaints the
		/// client grid.
		/// </summary>
		private System.Windows.Forms.Timer timer;

		private GroupBox gbTree;

		/// <summary>
		/// Each node's Key holds an OID pattern that contains "{0}", not a finished OID.
		/// </summary>
		private TreeControl tree;

		private GroupBox gbInfo;

		private Label label7;

		private Label label6;

		private Label label5;

		private Label label4;

		private Label label3;

		private SplitContainer splitter;

		private TextBox tbDescription;

		private TextBox tbName;

		private TextBox tbType;

		private TextBox tbValue;

		private TextBox tbOid;

		private Label lblEngineID;

		private Label label8;

		public hdstatag()
		{
			// InitializeComponent must run first, because InitImages and the lines below use
			// controls that it creates.
			this.InitializeComponent();
			this.InitImages();
			// Indices 0 and 1 are both folder images. OnTreeExpandCollapse swaps between them only
			// for folder nodes, so table (2) and value (3) icons never change.
			ImageList imageList = new ImageList();
			imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			imageList.Images.AddRange(new Image[]
				{
					AllImages.FolderOpen(16),
					AllImages.FolderOpen(16),
					AllImages.Table(16),
					AllImages.TagBlueOutline(16)
				});
			this.tree.ImageList = imageList;
			// The grid stays bound to this one list instance, so it is readonly and always cleared
			// and refilled in place rather than replaced. RefreshData must follow each change.
			this.clients = new List<SnmpClientInfo>();
			this.gridClients.DataSource = this.clients;
			// Starts in the blank "?" state with the toolbar disabled until hdstatc gets data from
			// the server.
			this.hdstata();
		}

		/// <summary>
		/// Every server call in this control goes through this getter, which reads the shared field
		/// again on each access instead of keeping a copy.
		/// </summary>
		private static hdstatby Server
		{
			get
			{
				return hdstatcf.hdstatag.hdstataj;
			}
		}

		/// <summary>
		/// Can be called from any thread. Off the UI thread it queues itself with BeginInvoke and
		/// returns at once, so the reset may take effect after the caller has moved on.
		/// </summary>
		public void hdstata()
		{
			bool invokeRequired = this.InvokeRequired;
			if (invokeRequired)
			{
				// Asynchronous, so a worker thread resetting the panel never waits on the UI
				// thread.
				this.BeginInvoke(new Action(this.hdstata));
			}
			else
			{
				this.toolStrip.Enabled = false;
				this.lblPort.Text = "?";
				this.lblStatus.Text = "?";
				this.lblStatus.BackColor = SystemColors.Control;
				this.lblEngineID.Text = "?";
				// Emptying the tree lets the next forced hdstatc rebuild it, because BuildTree
				// only builds into an empty tree.
				this.tree.Nodes.Clear();
				// Only TextBox children of gbInfo are cleared, so the captions of the labels in
				// the same group stay.
				foreach (Control control in this.gbInfo.Controls)
				{
					bool flag = control is TextBox;
					if (flag)
					{
						control.Text = string.Empty;
					}
				}
				this.clients.Clear();
				this.viewClients.RefreshData();
			}
		}

		/// <summary>
		/// Refreshes with force set. After the tree has been cleared this also rebuilds it.
		/// OnConfigClick calls this after a successful save.
		/// </summary>
		public void hdstatb()
		{
			this.hdstatc(true);
		}

		public void hdstatc(bool force)
		{
			bool invokeRequired = this.InvokeRequired;
			if (invokeRequired)
			{
				// Synchronous, unlike hdstata: the caller returns only after the panel has been
				// updated.
				this.Invoke(new Action<bool>(this.hdstatc), new object[] { force });
			}
			else
			{
				// Any exception from the server call or from filling the controls is caught with
				// no message. The panel then keeps whatever had been set before the exception was
				// thrown.
				try
				{
					SnmpInfo snmpInfo = Server.hdstati();
					bool flag = snmpInfo == null;
					if (flag)
					{
						// A null SnmpInfo shows the same blank state as at startup.
						this.hdstata();
					}
					else
					{
						// The toolbar is enabled only once a non-null snapshot arrives, because
						// hdstata disables it.
						this.toolStrip.Enabled = true;
						this.lblPort.Text = snmpInfo.Port;
						bool enabled = snmpInfo.Enabled;
						// There are three outcomes: enabled with no error gives green and the
						// formatted port, enabled with an error gives red and the error text, and
						// disabled gives the neutral colour and a fixed resource text.
						if (enabled)
						{
							bool flag2 = string.IsNullOrEmpty(snmpInfo.Error);
							if (flag2)
							{
								this.lblStatus.BackColor = Color.LimeGreen;
								this.lblStatus.Text = string.Format(Resources.hdstatjg, snmpInfo.Port);
							}
							else
							{
								this.lblStatus.Text = snmpInfo.Error;
								this.lblStatus.BackColor = Color.Red;
							}
						}
						else
						{
							this.lblStatus.Text = Resources.hdstatdx;
							this.lblStatus.BackColor = SystemColors.Control;
						}
						// Formats the engine ID as upper-case hex pairs separated by spaces. For
						// example, the bytes 0x0A and 0xFF become "0A FF". A null or empty ID
						// shows "?".
						bool flag3 = snmpInfo.EngineID != null && snmpInfo.EngineID.Length != 0;
						if (flag3)
						{
							byte[] engineID = snmpInfo.EngineID;
							// Each byte needs at most three characters, two digits and one
							// separator, so the builder never has to grow.
							StringBuilder stringBuilder = new StringBuilder(engineID.Length * 3);
							foreach (byte b in engineID)
							{
								// The separator is added only before the second and later bytes,
								// so the text has no leading or trailing space.
								bool flag4 = stringBuilder.Length > 0;
								if (flag4)
								{
									stringBuilder.Append(' ');
								}
								stringBuilder.Append(b.ToString("X2"));
							}
							this.lblEngineID.Text = stringBuilder.ToString();
						}
						else
						{
							this.lblEngineID.Text = "?";
						}
						bool flag5 = force;
						if (flag5)
						{
							// The tree is only rebuilt on a forced refresh. Client rows are
							// replaced on every call.
							this.BuildTree();
						}
						this.clients.Clear();
						// AddRange needs snmpInfo.Clients to be non-null. Otherwise it throws, and
						// the catch below leaves the list that was just cleared empty.
						this.clients.AddRange(snmpInfo.Clients);
						this.clients.ForEach(delegate(SnmpClientInfo client)
						{
							// Converted to local time because OnViewCustomDrawCell compares it
							// with DateTime.Now.
							client.LastMessageDate = client.LastMessageDate.ToLocalTime();
						});
						this.viewClients.RefreshData();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Queries the server again for the focused node. With no focused node, every info field,
		/// including the OID, is cleared.
		/// </summary>
		public void hdstatd()
		{
			this.ShowNodeInfo(this.tree.FocusNode);
		}

		/// <summary>
		/// An index of -1 numbers the node one past its current child count, so children are
		/// 1-based. Explicit indices, such as 0 for "Library", are taken as given. The key is the
		/// parent key plus "." and the index. For example, "{0}" becomes "{0}.0" and then
		/// "{0}.0.1". If the parent key is null, the key starts with ".".
		/// </summary>
		private static Node AddNode(Node parent, string text, int imageIndex = 3, int index = -1)
		{
			bool flag = index == -1;
			if (flag)
			{
				index = parent.Nodes.Count + 1;
			}
			// The display text carries the number as well. For example, the second value under
			// Library is shown as "2. Version".
			Node node = new Node(index.ToString() + ". " + text, imageIndex);
			// Keys keep the "{0}" placeholder from the root. ShowNodeInfo replaces it with RootOid
			// to form the OID that is sent to the server.
			node.Key = parent.Key?.ToString() + "." + index.ToString();
			parent.Nodes.Add(node);
			return node;
		}

		private void BuildTree()
		{
			// The tree is built only once. It is rebuilt only after hdstata has cleared the nodes.
			bool flag = this.tree.Nodes.Count > 0;
			if (!flag)
			{
				this.tree.Nodes.Clear();
				// The root's text is the literal OID, but its key is only the placeholder, so
				// every key below it inherits "{0}".
				Node node = new Node("1.3.6.1.4.1.45120", 0);
				// This placeholder is filled by string.Format in ShowNodeInfo. For example,
				// "{0}.0.1" becomes "1.3.6.1.4.1.45120.0.1".
				node.Key = "{0}";
				this.tree.Nodes.Add(node);
				node = hdstatag.AddNode(node, "Library", 0, 0);
				hdstatag.AddNode(node, "Name", 3, -1);
				hdstatag.AddNode(node, "Version", 3, -1);
				hdstatag.AddNode(node, "Host name", 3, -1);
				hdstatag.AddNode(node, "System time", 3, -1);
				// The explicit indices make sibling numbers non-contiguous: under the root,
				// Library is 0 and qualeliaHD is 4. Changing them changes the OIDs that are
				// queried.
				node = hdstatag.AddNode(node.Parent, "qualeliaHD", 0, 4);
				node = hdstatag.AddNode(node, "General", 0, 0);
				hdstatag.AddNode(node, "Title", 3, -1);
				hdstatag.AddNode(node, "Version", 3, -1);
				// node is General here, so Licensing becomes General's child with index 3. Its
				// second value, Serial number, gets the key "{0}.4.0.3.2", which ShowNodeInfo
				// turns into "1.3.6.1.4.1.45120.4.0.3.2".
				node = hdstatag.AddNode(node, "Licensing", 0, 3);
				hdstatag.AddNode(node, "Valid", 3, -1);
				hdstatag.AddNode(node, "Serial number", 3, -1);
				hdstatag.AddNode(node, "Hardware ID", 3, -1);
				hdstatag.AddNode(node, "Dongle type", 3, -1);
				hdstatag.AddNode(node, "Customer", 3, -1);
				hdstatag.AddNode(node, "Time limit", 3, -1);
				hdstatag.AddNode(node, "Demo time limit", 3, -1);
				hdstatag.AddNode(node, "Required EUP date", 3, -1);
				hdstatag.AddNode(node, "EUP date", 3, -1);
				// Climbs from Licensing through General to qualeliaHD. Each Parent step must match
				// how deep the previous node is.
				node = hdstatag.AddNode(node.Parent.Parent, "Product", 0, 1);
				// Selecting the node raises AfterSelect, which queries the server for this OID
				// while the tree is still being built.
				node.Select();
				node.Expand();
				// Service is Product's first child, so its key is "{0}.4.1.1", and its Port value
				// is "{0}.4.1.1.2".
				node = hdstatag.AddNode(node, "Service", 0, -1);
				hdstatag.AddNode(node, "Running", 3, -1);
				hdstatag.AddNode(node, "Port", 3, -1);
				// node is Service here, so node.Parent places Stores under Product as its second
				// child, "{0}.4.1.2". Image 2 marks it as a table.
				node = hdstatag.AddNode(node.Parent, "Stores", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Name", 3, -1);
				hdstatag.AddNode(node, "Type", 3, -1);
				hdstatag.AddNode(node, "Directory", 3, -1);
				hdstatag.AddNode(node, "Enabled", 3, -1);
				hdstatag.AddNode(node, "Size limit", 3, -1);
				hdstatag.AddNode(node, "Time limit", 3, -1);
				hdstatag.AddNode(node, "Signal count", 3, -1);
				hdstatag.AddNode(node, "Directory intermediate store ", 3, -1);
				hdstatag.AddNode(node, "Enabled intermediate store", 3, -1);
				hdstatag.AddNode(node, "Size limit intermediate store", 3, -1);
				// Two Parent steps from a Columns node reach Product again. Read clients becomes
				// Product's third child, "{0}.4.1.3", and Write clients its fourth.
				node = hdstatag.AddNode(node.Parent.Parent, "Read clients", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Name", 3, -1);
				hdstatag.AddNode(node, "IP address", 3, -1);
				hdstatag.AddNode(node, "Throughput", 3, -1);
				hdstatag.AddNode(node, "Type", 3, -1);
				node = hdstatag.AddNode(node.Parent.Parent, "Write clients", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Name", 3, -1);
				hdstatag.AddNode(node, "IP address", 3, -1);
				hdstatag.AddNode(node, "Store", 3, -1);
				hdstatag.AddNode(node, "Mode", 3, -1);
				hdstatag.AddNode(node, "Signal count", 3, -1);
				hdstatag.AddNode(node, "Buffer size", 3, -1);
				hdstatag.AddNode(node, "Throughput", 3, -1);
				hdstatag.AddNode(node, "Disk throughput", 3, -1);
				hdstatag.AddNode(node, "Type", 3, -1);
				// Backup is Product's fifth child and a folder (image 0). The three tables below
				// it, Schedule, Active and History, are numbered 1 to 3 under it.
				node = hdstatag.AddNode(node.Parent.Parent, "Backup", 0, -1);
				node = hdstatag.AddNode(node, "Schedule", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Start", 3, -1);
				hdstatag.AddNode(node, "Trigger", 3, -1);
				hdstatag.AddNode(node, "Stores", 3, -1);
				hdstatag.AddNode(node, "Range", 3, -1);
				node = hdstatag.AddNode(node.Parent.Parent, "Active", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Start", 3, -1);
				hdstatag.AddNode(node, "Trigger", 3, -1);
				hdstatag.AddNode(node, "Stores", 3, -1);
				hdstatag.AddNode(node, "Range", 3, -1);
				hdstatag.AddNode(node, "Message", 3, -1);
				hdstatag.AddNode(node, "Progress", 3, -1);
				node = hdstatag.AddNode(node.Parent.Parent, "History", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Start", 3, -1);
				hdstatag.AddNode(node, "Stop", 3, -1);
				hdstatag.AddNode(node, "Trigger", 3, -1);
				hdstatag.AddNode(node, "Stores", 3, -1);
				hdstatag.AddNode(node, "Range", 3, -1);
				hdstatag.AddNode(node, "Result", 3, -1);
				// Three Parent steps from History's Columns node pass History and Backup and reach
				// Product. Substores becomes Product's sixth child, "{0}.4.1.6".
				node = hdstatag.AddNode(node.Parent.Parent.Parent, "Substores", 0, -1);
				node = hdstatag.AddNode(node, "Time period stores", 0, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Time period store name", 3, -1);
				hdstatag.AddNode(node, "Parent store name", 3, -1);
				hdstatag.AddNode(node, "Comment", 3, -1);
				hdstatag.AddNode(node, "Database name", 3, -1);
				hdstatag.AddNode(node, "Table name", 3, -1);
				hdstatag.AddNode(node, "Enabled", 3, -1);
				hdstatag.AddNode(node, "Time limit", 3, -1);
				// Three steps from the time period Columns node reach Product again, so External
				// data access is "{0}.4.1.7".
				node = hdstatag.AddNode(node.Parent.Parent.Parent, "External data access", 0, -1);
				node = hdstatag.AddNode(node, "qualeliaHD API", 0, -1);
				hdstatag.AddNode(node, "Running", 3, -1);
				hdstatag.AddNode(node, "Port", 3, -1);
				hdstatag.AddNode(node, "Last message time", 3, -1);
				// node is the API folder here, and two steps reach Product, so Disks is its eighth
				// child, "{0}.4.1.8".
				node = hdstatag.AddNode(node.Parent.Parent, "Disks", 2, -1);
				node = hdstatag.AddNode(node, "Columns", 0, -1);
				hdstatag.AddNode(node, "Name", 3, -1);
				hdstatag.AddNode(node, "Enabled", 3, -1);
				hdstatag.AddNode(node, "Total space", 3, -1);
				hdstatag.AddNode(node, "Free space", 3, -1);
			}
		}

		private void OnTreeExpandCollapse(TreeControl sender, NodeEventArgs e)
		{
			// Only folder nodes (image 0 or 1) change icon. Table nodes keep image 2 when they are
			// expanded.
			bool flag = e.Node.ImageIndex == 0 || e.Node.ImageIndex == 1;
			if (flag)
			{
				// Both indices are set together so that a selected folder shows the same icon as
				// an unselected one.
				e.Node.SelectedImageIndex = (e.Node.ImageIndex = (e.Node.IsExpanded ? 1 : 0));
			}
		}

		/// <summary>
		/// Makes one synchronous server query for each call, so every selection change waits for
		/// the server's answer.
		/// </summary>
		private void ShowNodeInfo(Node node)
		{
			this.tbType.Text = string.Empty;
			this.tbValue.Text = string.Empty;
			this.tbName.Text = string.Empty;
			this.tbDescription.Text = string.Empty;
			bool flag = node == null;
			if (flag)
			{
				// With no node, every field is cleared, including the OID.
				this.tbOid.Text = string.Empty;
			}
			else
			{
				// The root node's key "{0}" alone yields the bare root OID. Keys further down add
				// their index path after it.
				this.tbOid.Text = string.Format(node.Key as string, "1.3.6.1.4.1.45120");
				// A null result leaves Name, Type, Value and Description empty. They were cleared
				// above.
				SnmpValue snmpValue = hdstatag.Server.hdstatj(this.tbOid.Text);
				bool flag2 = snmpValue != null;
				if (flag2)
				{
					// Each null property becomes an empty string, so one missing field does not
					// hide the others.
					this.tbName.Text = (snmpValue.Name ?? string.Empty);
					this.tbType.Text = (snmpValue.Type ?? string.Empty);
					this.tbValue.Text = (snmpValue.Value ?? string.Empty);
					this.tbDescription.Text = (snmpValue.Description ?? string.Empty);
				}
			}
		}

		private void OnTreeAfterSelect(TreeControl sender, NodeEventArgs e)
		{
			this.ShowNodeInfo(e.Node);
		}

		private void InitImages()
		{
			this.btnClear.Image = StandardImages.Delete(16);
			this.btnMib.Image = StandardImages.Save(16);
			this.btnConfig.Image = AllImages.ToolboxService(16);
		}

		/// <summary>
		/// Does not fetch new data from the server. The rows change only through hdstatc or
		/// OnClearClick.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			// The cells are repainted so that row colours move from green to grey as time passes,
			// even when no new data arrives.
			this.viewClients.Invalidate();
		}

		/// <summary>
		/// Runs for each drawn cell. Rows that are not SnmpClientInfo keep the default colour.
		/// </summary>
		private void OnViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			SnmpClientInfo snmpClientInfo = this.viewClients.GetRow(e.RowHandle) as SnmpClientInfo;
			bool flag = snmpClientInfo != null;
			if (flag)
			{
				// A client that sent a message within the last 10 minutes is shown green. Older
				// clients are grey.
				bool flag2 = (DateTime.Now - snmpClientInfo.LastMessageDate).TotalMinutes <= 10.0;
				if (flag2)
				{
					e.Appearance.BackColor = Color.PaleGreen;
				}
				else
				{
					e.Appearance.BackColor = Color.Gainsboro;
				}
			}
		}

		private void OnConfigClick(object sender, EventArgs e)
		{
			hdcfck user;
			// Nothing happens unless this check passes.
			bool enabled = hdstatcf.hdstatag.hdstatab(this, ServerFlags.Terminalservice, out user);
			if (enabled)
			{
				// A null configuration shows the error box and opens no dialog.
				SnmpConfig snmpConfig = hdstatag.Server.hdstath();
				bool flag = snmpConfig == null;
				if (flag)
				{
					MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					using (hdstatbk form = new hdstatbk(snmpConfig))
					{
						bool flag2 = true;
						// After a failed save the same form is shown again, so the user's edits
						// are kept. Cancel ends the loop.
						while (flag2)
						{
							flag2 = false;
							bool flag3 = form.ShowDialog(this) == DialogResult.OK;
							if (flag3)
							{
								// The edited configuration is read back from the form and replaces
								// the local copy before it is sent to the server.
								snmpConfig = form.hdstatb();
								bool flag4 = hdstatag.Server.hdstatg(snmpConfig);
								if (flag4)
								{
									// The tree is not rebuilt here, because BuildTree skips a tree
									// that already has nodes. Only the labels and the client rows
									// are refreshed.
									this.hdstatb();
								}
								else
								{
									flag2 = true;
									MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Every failure after the folder is chosen is raised as an exception and reported by the
		/// single catch at the end with the exception's message.
		/// </summary>
		private void OnMibClick(object sender, EventArgs e)
		{
			string folder = null;
			// A null or empty folder, from cancelling or from hdstatm, skips the whole download.
			using (hdcfas folderDialog = new hdcfas())
			{
				bool flag = folderDialog.hdcfb(this) == DialogResult.OK;
				if (flag)
				{
					folder = hdstatcb.hdstatm(folderDialog.hdcfr, false);
				}
			}
			bool flag2 = string.IsNullOrEmpty(folder);
			if (!flag2)
			{
				try
				{
					string text;
					// Returns the file names to download and sets text to any server error.
					List<string> list = hdstatag.Server.hdstatl(out text);
					bool flag3 = !string.IsNullOrEmpty(text);
					if (flag3)
					{
						// A server error text takes precedence over the file list.
						throw new Exception(text);
					}
					// An empty or null list is treated as an error, so list[list.Count - 1] below
					// always has at least one element.
					bool flag4 = list == null || list.Count == 0;
					if (flag4)
					{
						throw new Exception(Resources.hdstatej);
					}
					ZipDownloadRequest request = new ZipDownloadRequest();
					list.ForEach(delegate(string file)
					{
						// Each file is requested with a leading backslash and placed at the
						// archive root, so it is extracted directly into the folder.
						request.Add(new FileDownloadRequest("\\" + file), "\\");
					});
					// The progress form both shows progress and receives the downloaded bytes,
					// once hdstatcf binds it to the stream.
					using (hdcfcz progressForm = new hdcfcz(false, true))
					{
						// A negative value means the download could not be set up. Otherwise the
						// value identifies the transfer in the calls that follow.
						int num = hdstatag.Server.hdstataf(request, progressForm);
						bool flag5 = num < 0;
						if (flag5)
						{
							throw new Exception(Resources.hdstatma);
						}
						using (MemoryStream memoryStream = new MemoryStream())
						{
							// The stream is attached to the progress form before hdstatag(num) is
							// called, so data arriving for this transfer has somewhere to go.
							progressForm.hdcfa(num, memoryStream);
							bool flag6 = !hdstatag.Server.hdstatag(num);
							if (flag6)
							{
								throw new Exception(Resources.hdstatmb);
							}
							bool flag7 = progressForm.ShowDialog(this) == DialogResult.OK;
							if (flag7)
							{
								// The stream is rewound because writing left the position at the
								// end.
								memoryStream.Position = 0L;
								using (ZipFile zipFile = ZipFile.Read(memoryStream))
								{
									// true overwrites existing files with the same names.
									zipFile.ExtractAll(folder, true);
								}
								// The message names every extracted file after a blank line, one
								// full path per line, combined from the folder and the server's
								// name.
								string message = Resources.hdstatim + "\r\n";
								list.ForEach(delegate(string file)
								{
									message = message + "\r\n" + Path.Combine(folder, file);
								});
								MessageBox.Show(this, message, Resources.hdstatfd, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								// Explorer opens with the last file in the list selected.
								string arguments = string.Format("/select, \"{0}\"", Path.Combine(folder, list[list.Count - 1]));
								Process.Start("explorer.exe", arguments);
							}
							else
							{
								// When the progress dialog is not confirmed, transfer num is
								// passed to hdstatah.
								hdstatag.Server.hdstatah(num);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// By this point the using blocks have already disposed the stream and the
					// progress form.
					MessageBox.Show(this, ex.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void OnClearClick(object sender, EventArgs e)
		{
			// The server-side list is cleared first, then the local copy, so the grid empties
			// right away without waiting for the next refresh.
			hdstatag.Server.hdstatk();
			this.clients.Clear();
			this.viewClients.RefreshData();
		}

		/// <summary>
		/// components owns the tooltip and the timer, which were both created with it, so disposing
		/// it also disposes the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls with layout suspended until all properties are applied. The four
		/// grid columns bind by FieldName to Address, Version, MessageCount and LastMessageDate,
		/// and with AutoPopulateColumns off, only these four are shown. The grid is read-only, with
		/// sorting, grouping, filtering and column menus disabled. AfterSelect and both expand
		/// events of the tree are connected here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(hdstatag));
			this.toolStrip = new ToolStrip();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.btnConfig = new ToolStripButton();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.btnMib = new ToolStripButton();
			this.toolStripSeparator8 = new ToolStripSeparator();
			this.btnClear = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.gbClients = new GroupBox();
			this.gridClients = new GridControl();
			this.viewClients = new GridView();
			this.colAddress = new GridColumn();
			this.colProtocol = new GridColumn();
			this.colMsgCount = new GridColumn();
			this.colLastMessage = new GridColumn();
			this.gbServer = new GroupBox();
			this.lblEngineID = new Label();
			this.label8 = new Label();
			this.lblPort = new Label();
			this.lblStatus = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.toolTip = new ToolTip(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.gbTree = new GroupBox();
			this.tree = new TreeControl();
			this.gbInfo = new GroupBox();
			this.tbDescription = new TextBox();
			this.tbName = new TextBox();
			this.tbType = new TextBox();
			this.tbValue = new TextBox();
			this.tbOid = new TextBox();
			this.label7 = new Label();
			this.label6 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.splitter = new SplitContainer();
			this.toolStrip.SuspendLayout();
			this.gbClients.SuspendLayout();
			((ISupportInitialize)this.gridClients).BeginInit();
			((ISupportInitialize)this.viewClients).BeginInit();
			this.gbServer.SuspendLayout();
			this.gbTree.SuspendLayout();
			this.gbInfo.SuspendLayout();
			((ISupportInitialize)this.splitter).BeginInit();
			this.splitter.Panel1.SuspendLayout();
			this.splitter.Panel2.SuspendLayout();
			this.splitter.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] { this.toolStripSeparator2, this.btnConfig, this.toolStripSeparator7, this.btnMib, this.toolStripSeparator8, this.btnClear, this.toolStripSeparator1 });
			this.toolStrip.Name = "toolStrip";
			this.toolStripSeparator2.Margin = new Padding(0, 0, 5, 0);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			componentResourceManager.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			componentResourceManager.ApplyResources(this.btnConfig, "btnConfig");
			this.btnConfig.Name = "btnConfig";
			this.btnConfig.Click += new EventHandler(this.OnConfigClick);
			this.toolStripSeparator7.Margin = new Padding(0, 0, 5, 0);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			componentResourceManager.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			componentResourceManager.ApplyResources(this.btnMib, "btnMib");
			this.btnMib.Name = "btnMib";
			this.btnMib.Click += new EventHandler(this.OnMibClick);
			this.toolStripSeparator8.Margin = new Padding(5, 0, 5, 0);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			componentResourceManager.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
			componentResourceManager.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.Name = "btnClear";
			this.btnClear.Click += new EventHandler(this.OnClearClick);
			this.toolStripSeparator1.Margin = new Padding(5, 0, 5, 0);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			componentResourceManager.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.gbClients.Controls.Add(this.gridClients);
			componentResourceManager.ApplyResources(this.gbClients, "gbClients");
			this.gbClients.Name = "gbClients";
			this.gbClients.TabStop = false;
			componentResourceManager.ApplyResources(this.gridClients, "gridClients");
			this.gridClients.MainView = this.viewClients;
			this.gridClients.Name = "gridClients";
			this.gridClients.ViewCollection.AddRange(new BaseView[] { this.viewClients });
			this.viewClients.Appearance.Row.Options.UseTextOptions = true;
			this.viewClients.Appearance.Row.TextOptions.HAlignment = HorzAlignment.Center;
			this.viewClients.Columns.AddRange(new GridColumn[] { this.colAddress, this.colProtocol, this.colMsgCount, this.colLastMessage });
			this.viewClients.FocusRectStyle = DrawFocusRectStyle.None;
			this.viewClients.GridControl = this.gridClients;
			this.viewClients.HorzScrollVisibility = ScrollVisibility.Never;
			this.viewClients.Name = "viewClients";
			this.viewClients.OptionsBehavior.AutoPopulateColumns = false;
			this.viewClients.OptionsBehavior.AutoSelectAllInEditor = false;
			this.viewClients.OptionsBehavior.AutoUpdateTotalSummary = false;
			this.viewClients.OptionsBehavior.Editable = false;
			this.viewClients.OptionsBehavior.KeepGroupExpandedOnSorting = false;
			this.viewClients.OptionsCustomization.AllowColumnMoving = false;
			this.viewClients.OptionsCustomization.AllowFilter = false;
			this.viewClients.OptionsCustomization.AllowGroup = false;
			this.viewClients.OptionsCustomization.AllowSort = false;
			this.viewClients.OptionsDetail.AllowZoomDetail = false;
			this.viewClients.OptionsDetail.EnableMasterViewMode = false;
			this.viewClients.OptionsMenu.EnableColumnMenu = false;
			this.viewClients.OptionsMenu.EnableFooterMenu = false;
			this.viewClients.OptionsMenu.EnableGroupPanelMenu = false;
			this.viewClients.OptionsNavigation.AutoMoveRowFocus = false;
			this.viewClients.OptionsNavigation.UseTabKey = false;
			this.viewClients.OptionsPrint.AutoWidth = false;
			this.viewClients.OptionsPrint.ExpandAllGroups = false;
			this.viewClients.OptionsPrint.PrintFooter = false;
			this.viewClients.OptionsPrint.PrintGroupFooter = false;
			this.viewClients.OptionsPrint.PrintHeader = false;
			this.viewClients.OptionsPrint.PrintHorzLines = false;
			this.viewClients.OptionsPrint.PrintVertLines = false;
			this.viewClients.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.viewClients.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.viewClients.OptionsSelection.EnableAppearanceHideSelection = false;
			this.viewClients.OptionsView.ShowDetailButtons = false;
			this.viewClients.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			this.viewClients.OptionsView.ShowGroupPanel = false;
			this.viewClients.OptionsView.ShowIndicator = false;
			this.viewClients.ScrollStyle = ScrollStyleFlags.LiveVertScroll;
			this.viewClients.CustomDrawCell += new RowCellCustomDrawEventHandler(this.OnViewCustomDrawCell);
			componentResourceManager.ApplyResources(this.colAddress, "colAddress");
			this.colAddress.FieldName = "Address";
			this.colAddress.Name = "colAddress";
			componentResourceManager.ApplyResources(this.colProtocol, "colProtocol");
			this.colProtocol.FieldName = "Version";
			this.colProtocol.Name = "colProtocol";
			componentResourceManager.ApplyResources(this.colMsgCount, "colMsgCount");
			this.colMsgCount.FieldName = "MessageCount";
			this.colMsgCount.Name = "colMsgCount";
			componentResourceManager.ApplyResources(this.colLastMessage, "colLastMessage");
			this.colLastMessage.DisplayFormat.FormatString = "d";
			this.colLastMessage.FieldName = "LastMessageDate";
			this.colLastMessage.Name = "colLastMessage";
			this.gbServer.Controls.Add(this.lblEngineID);
			this.gbServer.Controls.Add(this.label8);
			this.gbServer.Controls.Add(this.lblPort);
			this.gbServer.Controls.Add(this.lblStatus);
			this.gbServer.Controls.Add(this.label2);
			this.gbServer.Controls.Add(this.label1);
			componentResourceManager.ApplyResources(this.gbServer, "gbServer");
			this.gbServer.Name = "gbServer";
			this.gbServer.TabStop = false;
			componentResourceManager.ApplyResources(this.lblEngineID, "lblEngineID");
			this.lblEngineID.AutoEllipsis = true;
			this.lblEngineID.BackColor = SystemColors.Control;
			this.lblEngineID.BorderStyle = BorderStyle.FixedSingle;
			this.lblEngineID.Name = "lblEngineID";
			componentResourceManager.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			this.lblPort.AutoEllipsis = true;
			this.lblPort.BackColor = SystemColors.Control;
			this.lblPort.BorderStyle = BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(this.lblPort, "lblPort");
			this.lblPort.Name = "lblPort";
			componentResourceManager.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.AutoEllipsis = true;
			this.lblStatus.BackColor = SystemColors.Control;
			this.lblStatus.BorderStyle = BorderStyle.FixedSingle;
			this.lblStatus.Name = "lblStatus";
			componentResourceManager.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.timer.Interval = 2000;
			this.timer.Tick += new EventHandler(this.OnTimerTick);
			this.gbTree.Controls.Add(this.tree);
			componentResourceManager.ApplyResources(this.gbTree, "gbTree");
			this.gbTree.Name = "gbTree";
			this.gbTree.TabStop = false;
			this.tree.AutoEdit = false;
			componentResourceManager.ApplyResources(this.tree, "tree");
			this.tree.FocusNode = null;
			this.tree.HideLineNodes = null;
			this.tree.HotBackColor = Color.Empty;
			this.tree.HotForeColor = Color.Empty;
			this.tree.HotTrack = false;
			this.tree.LabelEdit = false;
			this.tree.Name = "tree";
			this.tree.SelectedNode = null;
			this.tree.SelectedNoFocusBackColor = SystemColors.Control;
			this.tree.SelectMode = SelectMode.Single;
			this.tree.SelectOnGotFocus = true;
			this.tree.AfterSelect += new NodeEventHandler(this.OnTreeAfterSelect);
			this.tree.AfterExpand += new NodeEventHandler(this.OnTreeExpandCollapse);
			this.tree.AfterCollapse += new NodeEventHandler(this.OnTreeExpandCollapse);
			this.gbInfo.Controls.Add(this.tbDescription);
			this.gbInfo.Controls.Add(this.tbName);
			this.gbInfo.Controls.Add(this.tbType);
			this.gbInfo.Controls.Add(this.tbValue);
			this.gbInfo.Controls.Add(this.tbOid);
			this.gbInfo.Controls.Add(this.label7);
			this.gbInfo.Controls.Add(this.label6);
			this.gbInfo.Controls.Add(this.label5);
			this.gbInfo.Controls.Add(this.label4);
			this.gbInfo.Controls.Add(this.label3);
			componentResourceManager.ApplyResources(this.gbInfo, "gbInfo");
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.TabStop = false;
			componentResourceManager.ApplyResources(this.tbDescription, "tbDescription");
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.ReadOnly = true;
			componentResourceManager.ApplyResources(this.tbName, "tbName");
			this.tbName.Name = "tbName";
			this.tbName.ReadOnly = true;
			componentResourceManager.ApplyResources(this.tbType, "tbType");
			this.tbType.Name = "tbType";
			this.tbType.ReadOnly = true;
			componentResourceManager.ApplyResources(this.tbValue, "tbValue");
			this.tbValue.Name = "tbValue";
			this.tbValue.ReadOnly = true;
			componentResourceManager.ApplyResources(this.tbOid, "tbOid");
			this.tbOid.Name = "tbOid";
			this.tbOid.ReadOnly = true;
			componentResourceManager.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			componentResourceManager.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			componentResourceManager.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			componentResourceManager.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			componentResourceManager.ApplyResources(this.splitter, "splitter");
			this.splitter.Name = "splitter";
			this.splitter.Panel1.Controls.Add(this.gbTree);
			this.splitter.Panel2.Controls.Add(this.gbInfo);
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.gbClients);
			this.Controls.Add(this.gbServer);
			this.Controls.Add(this.toolStrip);
			this.Name = "ControlSnmp";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.gbClients.ResumeLayout(false);
			((ISupportInitialize)this.gridClients).EndInit();
			((ISupportInitialize)this.viewClients).EndInit();
			this.gbServer.ResumeLayout(false);
			this.gbServer.PerformLayout();
			this.gbTree.ResumeLayout(false);
			this.gbInfo.ResumeLayout(false);
			this.gbInfo.PerformLayout();
			this.splitter.Panel1.ResumeLayout(false);
			this.splitter.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitter).EndInit();
			this.splitter.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
