/*
 * Shows the state of an SNMP service as reported by the main viewer: its port, whether it is
 * running or failing, its engine ID, the clients it has heard from, and a browsable OID tree.
 * Update pulls one snapshot from Viewer.GetSnmpInfo, fills the labels, builds the tree once and
 * refills the client list bound to the grid. ClearAll returns the control to its "?" state and
 * disables the toolbar. Both methods move to the UI thread first. Each tree node key is a format
 * string; ShowOid fills its "{0}" with OID and asks the viewer for that value. The toolbar edits
 * the configuration, downloads the MIB files as a zip and resets the values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Zip;
using qualelia.HD.Status.Properties;
using qualelia.Logging;

namespace qualelia.HD.Status
{
	/// <summary>
	/// A Windows Forms control whose state lives in its labels, the bound client list and the tree;
	/// nothing is loaded until Update is called.
	/// </summary>
	public class ControlSnmp : UserControl
	{
		public ControlSnmp()
		{
			InitializeComponent();
			// The order of this image list must match the ICON_* constants: 0 data_table, 1
			// folder, 2 source_20, 3 source_store_sm_a_20.
			var imageList = new ImageList();
			imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.Images.AddRange( new System.Drawing.Image[]
            {
                Resources.data_table,
                Resources.folder,
                Properties.Resources.source_20,
                Properties.Resources.source_store_sm_a_20
			});
			tree.ImageList = imageList;
			
            clientsInfoList = new List<SnmpClientInfo>();
            // The grid is bound to this one list instance, so later refreshes change it in place
            // instead of assigning a new list.
            gridClients.DataSource = clientsInfoList;
			
            ClearAll();
        }
		

        // we store the clients locally to avoid flickering and having to scroll back when the list is updated
		private readonly List<SnmpClientInfo> clientsInfoList;
		/// <summary>
		/// Resolved through the static MainViewer on each access, so every call goes to whichever
		/// viewer is current at that moment.
		/// </summary>
		private Windows_MileNex Viewer => Windows_MileNex.MainViewer;

		public void ClearAll()
		{
			// BeginInvoke queues the reset, so a worker-thread caller returns before it happens;
			// Update uses the blocking Invoke instead.
			if(InvokeRequired)
			{
				BeginInvoke(new Action(ClearAll));
				return;
			}

			// Config, MIB download and Clear stay unusable until an Update receives non-null info.
			toolStrip.Enabled = false;
			lblPort.Text = "?";
			lblStatus.Text = "?";
			lblStatus.BackColor = SystemColors.Control;
			lblEngineID.Text = "?";
			// Emptying the tree lets the next UpdateOids rebuild it, because that method does
			// nothing while nodes exist.
			tree.Nodes.Clear();
			foreach(Control ctrl in gbInfo.Controls)
			{
				if(ctrl is TextBox)
					ctrl.Text = "";
			}
			clientsInfoList.Clear();
            viewClients.RefreshData();
        }

		/// <summary>
		/// A full refresh that includes the OID tree; callers that want only status and clients
		/// pass false.
		/// </summary>
		public void Update()
		{
			Update(true);
		}

		public void Update(bool updateOids)
		{
			// Invoke waits for the UI thread, so the caller resumes only after the refresh has
			// run.
			if(InvokeRequired)
			{
				Invoke(new Action<bool>(Update), updateOids);
				return;
			}

            // Any exception is swallowed, leaving the controls as far as they had been updated.
            try
			{
				var info = Viewer.GetSnmpInfo();
				// A null snapshot means there is no service information, and everything is reset.
				if(info == null) { ClearAll(); return; }

				toolStrip.Enabled = true;
				
				lblPort.Text = info.Port;
				// Green with the port when enabled and error-free, red with the error text when
				// enabled but failing, neutral when disabled.
				if(info.Enabled)
				{
					if(String.IsNullOrEmpty(info.Error))
					{
						lblStatus.BackColor = System.Drawing.Color.LimeGreen;
						lblStatus.Text = String.Format(Resources.hdstat_Running_Port, info.Port);
					}
					else
					{
						lblStatus.Text = info.Error;
						lblStatus.BackColor = System.Drawing.Color.Red;
					}
				}
				else
				{
					lblStatus.Text = Resources.hdstat_Disabled;
					lblStatus.BackColor = SystemColors.Control;
				}

                if(info.EngineID != null && info.EngineID.Length>0)
                {
                    // convert to hex string
                    var bytes = info.EngineID;
					// Each byte becomes two upper-case hex digits separated by spaces, e.g. {0x80,
					// 0x00, 0x1F} gives "80 00 1F"; n bytes need 3n-1 characters, which fits the
					// reserved capacity.
					var sb = new System.Text.StringBuilder(bytes.Length * 3);
                    foreach(var b in bytes)
                    {
                        if(sb.Length>0)
                            sb.Append(" ");
						sb.Append(b.ToString("X2"));
                    }
                    lblEngineID.Text = sb.ToString();
                }
                else
                {
                    lblEngineID.Text = "?";
                }

				if(updateOids) 
				{
					UpdateOids();
				}

				clientsInfoList.Clear();
                clientsInfoList.AddRange(info.Clients);

				// Converting to local time means the ten-minute check in the cell painter compares
				// against DateTime.Now in the same zone.
				clientsInfoList.ForEach(c => c.LastMessageDate = c.LastMessageDate.ToLocalTime());
				viewClients.RefreshData();
			}
			catch(Exception){}
        }

		/// <summary>
		/// Queries the focused node's value again to refresh the detail boxes without rebuilding
		/// the tree.
		/// </summary>
		public void UpdateSelectedOid()
		{
			ShowOid(tree.FocusNode);
		}
		
		/// <summary>
		/// Substituted for "{0}" in each node key by ShowOid to give the full OID that is queried.
		/// </summary>
		const string OID = "1.3.6.1.4.1.45120";
		/// <summary>
		/// Indices into the constructor's image list; NORMAL and OPEN swap on expand and collapse,
		/// while READ and WRITE stay fixed.
		/// </summary>
		const int ICON_NORMAL = 0;
		const int ICON_OPEN = 1;
		const int ICON_READ = 2;
		const int ICON_WRITE = 3;

        /// <summary>
        /// The label is "index. name" and the key is the parent key plus ".index". Without
        /// sortIndex, the index is the child count plus one, so the first child of "{0}.4.1"
        /// becomes "{0}.4.1.1".
        /// </summary>
        private Node AddNode(Node parentNode, string name, int imageIndex = ICON_WRITE, int sortIndex=-1)
        {
            if(sortIndex == -1)
                sortIndex = parentNode.Nodes.Count + 1;
            var node = new Node(sortIndex + ". " + name, imageIndex);
            node.Key = parentNode.Key?.ToString() + "." + sortIndex;
            parentNode.Nodes.Add(node);
            return node;
        }

		/// <summary>
		/// Nesting follows the parent passed to AddNode, not the braces. Library is "{0}.0" with
		/// children .1 to .4, and qualeliaHD is "{0}.4". Under Product ("{0}.4.1") come Service .1,
		/// Stores .2, Read clients .3, Write clients .4 and Backup .5.
		/// </summary>
		private void UpdateOids()
		{
			if(tree.Nodes.Count > 0) return;

			tree.Nodes.Clear();
			var root = new Node(OID, ICON_NORMAL);
			// The root key is only the placeholder, so selecting the root queries OID itself.
			root.Key = "{0}";
            tree.Nodes.Add(root);

			// The explicit index 0 replaces the count-based default, giving "0. Library" and the
			// key "{0}.0".
			var node = AddNode(root, "Library", ICON_NORMAL, 0);
            {
				AddNode(node, "Name");
				AddNode(node, "Version");
				AddNode(node, "Host name");
				AddNode(node, "System time");
			}
            
            // node.Parent is the root here, so qualeliaHD sits beside Library with the fixed index
            // 4.
            node = AddNode(node.Parent, "qualeliaHD", ICON_NORMAL, 4);
            {
				var subNode = AddNode(node, "General", ICON_NORMAL, 0);
                {
                    AddNode(subNode, "Title");
                    AddNode(subNode, "Version");
                }
                // Licensing is added under General, so its key is "{0}.4.0.3" and its eleven items
                // run from .1 to .11.
                subNode = AddNode(subNode, "Licensing", ICON_NORMAL, 3);
                {
                    AddNode(subNode, "Valid");
                    AddNode(subNode, "Serial number");
                    AddNode(subNode, "Hardware ID");
                    AddNode(subNode, "Dongle type");
                    AddNode(subNode, "Customer");
                    AddNode(subNode, "Time limit");
                    AddNode(subNode, "Demo time limit");
                    AddNode(subNode, "Required EUP date");
                    AddNode(subNode, "EUP date");
                    AddNode(subNode, "EUP trial period");
                    AddNode(subNode, "EUP trial period active");
                }
                // subNode.Parent.Parent resolves to the "qualeliaHD" node, so Product gets key
                // "{0}.4.1". Every later node that hangs off node.Parent is therefore numbered
                // under Product.
                node = AddNode(subNode.Parent.Parent, "Product", ICON_NORMAL, 1);
				node.Select();
				node.Expand();
			}
			
			// Service is a child of Product, so it gets index 1; each following section steps back
			// to Product through node.Parent.
			node = AddNode(node, "Service", ICON_NORMAL);
            {
				AddNode(node, "Running");
				AddNode(node, "Port");
            }

			node = AddNode(node.Parent, "Stores", ICON_READ);
			{
				var subNode = AddNode(node, "Columns", ICON_NORMAL);
                {
					AddNode(subNode, "Name");
					AddNode(subNode, "Type");
					AddNode(subNode, "Directory");
					AddNode(subNode, "Enabled");
					AddNode(subNode, "Size limit");
					AddNode(subNode, "Time limit");
					AddNode(subNode, "Signal count");
				}
			}
            
            node = AddNode(node.Parent, "Read clients", ICON_READ);
			{
				var subNode = AddNode(node, "Columns", ICON_NORMAL);
                {
					AddNode(subNode, "Name");
					AddNode(subNode, "IP address");
					AddNode(subNode, "Throughput");
				}
			}
            
            node = AddNode(node.Parent, "Write clients", ICON_READ);
			{
				var subNode = AddNode(node, "Columns", ICON_NORMAL);
                {
					AddNode(subNode, "Name");
					AddNode(subNode, "IP address");
					AddNode(subNode, "Store");
					AddNode(subNode, "Mode");
					AddNode(subNode, "Signal count");
					AddNode(subNode, "Buffer size");
					AddNode(subNode, "Throughput");
					AddNode(subNode, "Disk throughput");
				}
			}

			node = AddNode(node.Parent, "Backup", ICON_NORMAL);
			{
				var subNode = AddNode(node, "Schedule", ICON_READ);
                {
                    var subsubNode = AddNode(subNode, "Columns", ICON_NORMAL);
                    {
                        AddNode(subsubNode, "Start");
                        AddNode(subsubNode, "Trigger");
                        AddNode(subsubNode, "Stores");
                        AddNode(subsubNode, "Range");
                    }
                }
				
				// subNode.Parent is Backup, so Active gets "{0}.4.1.5.2" and History gets index 3.
				subNode = AddNode(subNode.Parent, "Active", ICON_READ);
                {
                    var subsubNode = AddNode(subNode, "Columns", ICON_NORMAL);
                    {
                        AddNode(subsubNode, "Start");
                        AddNode(subsubNode, "Trigger");
                        AddNode(subsubNode, "Stores");
                        AddNode(subsubNode, "Range");
                        AddNode(subsubNode, "Message");
                        AddNode(subsubNode, "Progress");
                    }
                }
				
				subNode = AddNode(subNode.Parent, "History", ICON_READ);
                {
                    var subsubNode = AddNode(subNode, "Columns", ICON_NORMAL);
                    {
                        AddNode(subsubNode, "Start");
                        AddNode(subsubNode, "Stop");
                        AddNode(subsubNode, "Trigger");
                        AddNode(subsubNode, "Stores");
                        AddNode(subsubNode, "Range");
                        AddNode(subsubNode, "Result");
                    }
                }
            }
		}

		private void treeAfterExpandCollapse(Crownwood.DotNetMagic.Controls.TreeControl treeObj, Crownwood.DotNetMagic.Controls.NodeEventArgs e)
		{
			// Only folder nodes toggle between the closed and open images. SelectedImageIndex is
			// set too, so the icon does not change when the node is selected.
			if(e.Node.ImageIndex==ICON_NORMAL || e.Node.ImageIndex==ICON_OPEN)
				e.Node.ImageIndex = e.Node.SelectedImageIndex = e.Node.IsExpanded ? ICON_OPEN : ICON_NORMAL;
        }
		
		/// <summary>
		/// The detail boxes are blanked first, so a null answer leaves no stale values; a null node
		/// also clears the OID box.
		/// </summary>
		private void ShowOid(Node node)
		{
			tbValue.Text = "";
			tbType.Text = "";
			tbName.Text = "";
			tbDescription.Text = "";
			if(node == null) {tbOid.Text = ""; return;}
			
			// For example, Service/Running's key "{0}.4.1.1.1" becomes
			// "1.3.6.1.4.1.45120.4.1.1.1".
			tbOid.Text = String.Format(node.Key as string, OID);
			var valueInfo = Viewer.GetSnmpValue(tbOid.Text);
			if(valueInfo != null)
			{
				tbName.Text = valueInfo.Name ?? "";
				tbType.Text = valueInfo.Type ?? "";
				tbValue.Text = valueInfo.Value ?? "";
				tbDescription.Text = valueInfo.Description ?? "";
			}
		}

		private void treeAfterSelect(Crownwood.DotNetMagic.Controls.TreeControl treeObj, Crownwood.DotNetMagic.Controls.NodeEventArgs selectedNodeEventArgs)
		{
			ShowOid(selectedNodeEventArgs.Node);
		}

		/// <summary>
		/// Repaints the grid on each tick (2000 ms interval), so rows are coloured again by age
		/// without new data.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			viewClients.Invalidate();
		}

		private void gridClientsViewClientsRowCellCustomDraw(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			var info = viewClients.GetRow(e.RowHandle) as SnmpClientInfo;
			if(info != null)
			{
				// A client whose last message came 9 minutes ago is shown PaleGreen; one from 11
				// minutes ago is Gainsboro.
				if((DateTime.Now - info.LastMessageDate).TotalMinutes <= 10)
					e.Appearance.BackColor = System.Drawing.Color.PaleGreen;
				else
					e.Appearance.BackColor = System.Drawing.Color.Gainsboro;
			}
		}
		
		private void btn_Config(object sender, EventArgs e)
		{
			IHdReader reader;
			// Returns silently when the connection check with the ViewDatastore flag fails.
			if(!Viewer.CheckConnection(this, PdaClientUser.ServerFlags.ViewDatastore, out reader)) return;

			var config = Viewer.GetSnmpConfig();
			if(config == null) 
            { 
                MessageBox.Show(this, Resources.hdstat_MsgCannotGetConfig, Resources.hdstat_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
			
			using(var dlgConfigSnmp = new DlgConfigSnmp(config))
			{
				// A failed save reopens the same dialog. Cancel leaves retry false and ends the
				// loop. A successful save refreshes the control and ends it.
				bool retry=true;
				
				while(retry)
				{
					retry = false;
					if(dlgConfigSnmp.ShowDialog(this) != DialogResult.OK) continue;

					config = dlgConfigSnmp.GetSnmpConfig();
					if(!Viewer.UpdateSnmpConfig(config))
					{
						retry = true;
						MessageBox.Show(this, Resources.hdstat_MsgCannotSetConfig, Resources.hdstat_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						Update();
					}
				}
			}
		}

        private void btn_MIB_Click(object sender, EventArgs e)
        {
            string folderPath = null;
            using (var dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    folderPath = dlg.SelectedPath;
            }
            // Nothing happens unless a folder is chosen.
            if (String.IsNullOrEmpty(folderPath))
                return;

            try
            {
                string errorMessage = null;
                var paths = Viewer.GetMibFilePaths(out errorMessage);
                // A viewer error or an empty path list goes to the catch below, which shows the
                // message.
                if (!string.IsNullOrEmpty(errorMessage))
                    throw new Exception(errorMessage);

                if (paths == null || paths.Count == 0)
                    throw new Exception(Resources.hdstat_Error);

                var request = new ZipDownloadRequest();
                // Each path is requested with a leading backslash and packed into one zip under
                // "\\".
                paths.ForEach(a => request.Add(new FileDownloadRequest("\\" + a), "\\"));
                using (var progressDlg = new DlgProgress(false, true))
                {
                    var transferId = Viewer.DownloadMibFilesStart(request, progressDlg);
                    // A negative id means the transfer did not start.
                    if (transferId < 0)
                        throw new Exception(Resources.hdstat_Transfer_Exception);

                    using (var memStream = new System.IO.MemoryStream())
                    {
                        // The memory stream is registered for this transfer before
                        // DownloadMibFilesEnd; the zip is read only after the progress dialog
                        // returns OK.
                        progressDlg.AddReceiver(transferId, memStream);
                        if (!Viewer.DownloadMibFilesEnd(transferId))
                            throw new Exception(Resources.hdstat_Transfer_Exception2);

                        if (progressDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            var strMsg = "";
                            // Rewound because the received data leaves the position at the end.
                            memStream.Position = 0;
                            using (var zip = qualelia.HD.Common.Zip.ZipFile.Read(memStream))
                            {
                                zip.ExtractAll(folderPath, true);
                            }

                            var strPath = Resources.hdstat_Download_Success + "\r\n";
                            paths.ForEach(a => strPath += "\r\n" + System.IO.Path.Combine(folderPath, a));

                            MessageBox.Show(this, strPath, Resources.hdstat_Download_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Opens Explorer with the last extracted file selected.
                            strMsg = String.Format("/select, \"{0}\"", System.IO.Path.Combine(folderPath, paths[paths.Count - 1]));
                            System.Diagnostics.Process.Start("explorer.exe", strMsg);
                        }
                        else
                        {
                            // Any result other than OK aborts the transfer in the viewer.
                            Viewer.DownloadMibFilesAbort(transferId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Resources.hdstat_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the values in the viewer and empties the local list; the labels and the tree are
        /// left unchanged.
        /// </summary>
        private void btn_Clear_Click(object sender, EventArgs e)
        {
            Viewer.SnmpResetValues();
            clientsInfoList.Clear();
            viewClients.RefreshData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnMib;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.GroupBox gbClients;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.GroupBox gbServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Bound in the constructor to clientsInfoList; its columns read Address, Version,
        /// MessageCount and LastMessageDate.
        /// </summary>
        protected DevExpress.XtraGrid.GridControl gridClients;
        protected DevExpress.XtraGrid.Views.Grid.GridView viewClients;
        protected DevExpress.XtraGrid.Columns.GridColumn colAddress;
        protected DevExpress.XtraGrid.Columns.GridColumn colProtocol;
        protected DevExpress.XtraGrid.Columns.GridColumn colMsgCount;
        protected DevExpress.XtraGrid.Columns.GridColumn colLastMessage;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnConfig;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.GroupBox gbTree;
        private Crownwood.DotNetMagic.Controls.TreeControl tree;
        private System.Windows.Forms.GroupBox gbInfo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.SplitContainer splitter;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.TextBox tbType;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.TextBox tbOid;
        private System.Windows.Forms.Label lblEngineID;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Applies the layout from the resource file and wires the handlers: the three toolbar
        /// buttons, the tree's select, expand and collapse events, the grid's CustomDrawCell and
        /// the timer's Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSnmp));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMib = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.gbClients = new System.Windows.Forms.GroupBox();
            this.gridClients = new DevExpress.XtraGrid.GridControl();
            this.viewClients = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProtocol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMsgCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gbServer = new System.Windows.Forms.GroupBox();
            this.lblEngineID = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.gbTree = new System.Windows.Forms.GroupBox();
            this.tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.gbInfo = new System.Windows.Forms.GroupBox();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.tbType = new System.Windows.Forms.TextBox();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.tbOid = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.toolStrip.SuspendLayout();
            this.gbClients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewClients)).BeginInit();
            this.gbServer.SuspendLayout();
            this.gbTree.SuspendLayout();
            this.gbInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.btnConfig,
            this.toolStripSeparator7,
            this.btnMib,
            this.toolStripSeparator8,
            this.btnClear,
            this.toolStripSeparator1});
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnConfig
            // 
            this.btnConfig.Image = Resources.config_16;
            resources.ApplyResources(this.btnConfig, "btnConfig");
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Click += new System.EventHandler(this.btn_Config);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // btnMib
            // 
            this.btnMib.Image = Resources.download_16;
            resources.ApplyResources(this.btnMib, "btnMib");
            this.btnMib.Name = "btnMib";
            this.btnMib.Click += new System.EventHandler(this.btn_MIB_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // btnClear
            // 
            this.btnClear.Image = Resources.clear_16;
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // gbClients
            // 
            this.gbClients.Controls.Add(this.gridClients);
            resources.ApplyResources(this.gbClients, "gbClients");
            this.gbClients.Name = "gbClients";
            this.gbClients.TabStop = false;
            // 
            // gridClients
            // 
            resources.ApplyResources(this.gridClients, "gridClients");
            this.gridClients.MainView = this.viewClients;
            this.gridClients.Name = "gridClients";
            this.gridClients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewClients});
            // 
            // viewClients
            // 
            this.viewClients.Appearance.Row.Options.UseTextOptions = true;
            this.viewClients.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.viewClients.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAddress,
            this.colProtocol,
            this.colMsgCount,
            this.colLastMessage});
            this.viewClients.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.viewClients.GridControl = this.gridClients;
            this.viewClients.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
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
            this.viewClients.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewClients.OptionsView.ShowGroupPanel = false;
            this.viewClients.OptionsView.ShowIndicator = false;
            this.viewClients.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.viewClients.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridClientsViewClientsRowCellCustomDraw);
            // 
            // colAddress
            // 
            resources.ApplyResources(this.colAddress, "colAddress");
            this.colAddress.FieldName = "Address";
            this.colAddress.Name = "colAddress";
            // 
            // colProtocol
            // 
            resources.ApplyResources(this.colProtocol, "colProtocol");
            this.colProtocol.FieldName = "Version";
            this.colProtocol.Name = "colProtocol";
            // 
            // colMsgCount
            // 
            resources.ApplyResources(this.colMsgCount, "colMsgCount");
            this.colMsgCount.FieldName = "MessageCount";
            this.colMsgCount.Name = "colMsgCount";
            // 
            // colLastMessage
            // 
            resources.ApplyResources(this.colLastMessage, "colLastMessage");
            this.colLastMessage.DisplayFormat.FormatString = "d";
            this.colLastMessage.FieldName = "LastMessageDate";
            this.colLastMessage.Name = "colLastMessage";
            // 
            // gbServer
            // 
            this.gbServer.Controls.Add(this.lblEngineID);
            this.gbServer.Controls.Add(this.label8);
            this.gbServer.Controls.Add(this.lblPort);
            this.gbServer.Controls.Add(this.lblStatus);
            this.gbServer.Controls.Add(this.label2);
            this.gbServer.Controls.Add(this.label1);
            resources.ApplyResources(this.gbServer, "gbServer");
            this.gbServer.Name = "gbServer";
            this.gbServer.TabStop = false;
            // 
            // lblEngineID
            // 
            resources.ApplyResources(this.lblEngineID, "lblEngineID");
            this.lblEngineID.AutoEllipsis = true;
            this.lblEngineID.BackColor = System.Drawing.SystemColors.Control;
            this.lblEngineID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEngineID.Name = "lblEngineID";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblPort
            // 
            this.lblPort.AutoEllipsis = true;
            this.lblPort.BackColor = System.Drawing.SystemColors.Control;
            this.lblPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.Name = "lblPort";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Name = "lblStatus";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // timer
            // 
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // gbTree
            // 
            this.gbTree.Controls.Add(this.tree);
            resources.ApplyResources(this.gbTree, "gbTree");
            this.gbTree.Name = "gbTree";
            this.gbTree.TabStop = false;
            // 
            // tree
            // 
            this.tree.AutoEdit = false;
            resources.ApplyResources(this.tree, "tree");
            this.tree.FocusNode = null;
            this.tree.HideLineNodes = null;
            this.tree.HotBackColor = System.Drawing.Color.Empty;
            this.tree.HotForeColor = System.Drawing.Color.Empty;
            this.tree.HotTrack = false;
            this.tree.LabelEdit = false;
            this.tree.Name = "tree";
            this.tree.SelectedNode = null;
            this.tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Control;
            this.tree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this.tree.SelectOnGotFocus = true;
            this.tree.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.treeAfterSelect);
            this.tree.AfterExpand += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.treeAfterExpandCollapse);
            this.tree.AfterCollapse += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.treeAfterExpandCollapse);
            // 
            // gbInfo
            // 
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
            resources.ApplyResources(this.gbInfo, "gbInfo");
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.TabStop = false;
            // 
            // tbDescription
            // 
            resources.ApplyResources(this.tbDescription, "tbDescription");
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            // 
            // tbType
            // 
            resources.ApplyResources(this.tbType, "tbType");
            this.tbType.Name = "tbType";
            this.tbType.ReadOnly = true;
            // 
            // tbValue
            // 
            resources.ApplyResources(this.tbValue, "tbValue");
            this.tbValue.Name = "tbValue";
            this.tbValue.ReadOnly = true;
            // 
            // tbOid
            // 
            resources.ApplyResources(this.tbOid, "tbOid");
            this.tbOid.Name = "tbOid";
            this.tbOid.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.Panel1.Controls.Add(this.gbTree);
            this.splitter.Panel2.Controls.Add(this.gbInfo);
            // 
            // ControlSnmp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.gbClients);
            this.Controls.Add(this.gbServer);
            this.Controls.Add(this.toolStrip);
            this.Name = "ControlSnmp";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.gbClients.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewClients)).EndInit();
            this.gbServer.ResumeLayout(false);
            this.gbServer.PerformLayout();
            this.gbTree.ResumeLayout(false);
            this.gbInfo.ResumeLayout(false);
            this.gbInfo.PerformLayout();
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
