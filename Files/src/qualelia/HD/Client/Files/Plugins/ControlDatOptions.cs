/*
 * Edits the options of one DatFileInfo: whether earlier channels are erased, an optional data rate
 * cap, and external access settings with a grid of extended info fields. SetData copies the
 * object's values into the controls and binds the grid straight to its ExtendedInfo list, so grid
 * edits, the add and remove buttons and the cell change handlers all change that list in place.
 * OnControlValueChanged writes each other control change back to the same object. SetData must run
 * before the grid buttons or cell edits are used, since those paths use _fileInfo without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Files.Properties;
using qualelia.HD.Common;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System.Linq;

namespace qualelia.HD.Client.Files.Plugins
{
	public partial class ControlDatOptions : UserControl, IToolTab
	{
		/// <summary>
		/// Set only while SetData fills the controls, so that the change events it causes leave the
		/// DatFileInfo unchanged.
		/// </summary>
		private bool _loaded;
		private DatFileInfo _fileInfo;

		public ControlDatOptions()
            : this( false )
		{

		}


        public ControlDatOptions( bool previewButton )
		{
            _fileInfo = null;
			_loaded = false;

			InitializeComponent();

            // The parameterless constructor passes false, which hides the group that holds the
            // erase checkbox.
            gbData.Visible = previewButton;

			// The collection holds a single image, so index 0 is the only valid one; every combo
			// item added in SetData uses it.
			ImageCollection images = new ImageCollection();
			images.AddImage(qualelia.Icons.Gui.Standard.Images.Info(16));
			comboEdit.SmallImages = images;
			comboEdit.LargeImages = images;

            // The designer starts this box checked, so unchecking it raises CheckedChanged. With
            // _loaded false and _fileInfo null, the handler disables and greys the access controls
            // without writing to any file info.
            cbInfoFields.Checked = false;
			InitializeImages();
		}

		private void InitializeImages()
		{
			btnAdd.Image = qualelia.Icons.Gui.Standard.Images.Plus(16);
			btnRemove.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
		}

		public void SetData(DatFileInfo fileInfo, List<string> info_exts  = null)
		{
            //these events shouldn't react
			_loaded = true;
			_fileInfo = fileInfo;


            //initialize controls
            cbErase.Checked = fileInfo.ErasePrevious;
            // A cap of zero means no cap, so 1.5 is shown as a starting value and the checkbox is
            // left unchecked. For example, Bps 0 shows 1.5 unchecked. Either value is clamped into
            // the control's range, whose minimum is 0.1.
            udDataCap.Value = Math.Max(udDataCap.Minimum, Math.Min(udDataCap.Maximum,
                (decimal)(fileInfo.DatOptions.Bps > 0 ? fileInfo.DatOptions.MBps : 1.5f)) );
            cbDataCap.Checked = fileInfo.DatOptions.Bps > 0;

            cbInfoFields.Checked = fileInfo.ExternalAccess;
            tbInfoModName.Text = fileInfo.AccessPass;
            // Clamped so that an out of range stored number cannot make the assignment throw; the
            // designer sets the maximum to 8190.
            udInfoModNr.Value = Math.Min(udInfoModNr.Maximum, Math.Max(udInfoModNr.Minimum, fileInfo.AccessModFirst));

            if (info_exts != null && info_exts.Count > 0)
            {
                List<string> info_ext_custom = new List<string>(info_exts);
                // Holding Shift while the data loads keeps the internal keys in the combo list.
                if ((Control.ModifierKeys & Keys.Shift) == 0)
                {
                    info_ext_custom.RemoveAll(x => x.StartsWith("Module_name_") || x.StartsWith("Group_name_"));
                    info_ext_custom.RemoveAll(x => x == "PDAKeyInfo" || x == "PDAKeyInfo2" || x == "PDADongleId");
                    info_ext_custom.RemoveAll(x => x == "beginmodule" || x == "endmodule" || x == "name" ||
                    x == "type" || x == "signalCount" || x == "imageIndex");
                }

                // The combo offers only the filtered keys, but stale fields are pruned against the
                // full unfiltered list, so fields with hidden keys stay in the data.
                comboEdit.Items.Clear();
                foreach (string str in info_ext_custom)
                    comboEdit.Items.Add(new ImageComboBoxItem(str, 0));

                //remove non-existing extensions from fileInfo struct in memory                
                fileInfo.ExtendedInfo.RemoveAll(x => !info_exts.Contains(x.Key));
            }
            else
            {
                // Without a list of known keys, the info column is edited as free text.
                colInfo.ColumnEdit = textEdit;
            }
            

            //bound datasource is ENTIRE fileInfo structure for template channels editing
            gridInfoFields.DataSource = fileInfo.ExtendedInfo;
			// Refreshes the grid after the source is replaced, because edits elsewhere change the
			// list without notifying the grid.
			viewInfoFields.RefreshData();

			_loaded = false;
		}

		private void OnControlValueChanged(object sender, EventArgs e)
		{
            if (_loaded)
                return;

            if (sender == cbErase)
            {
                //if option to erase all previous channels is selected, warn about misuse
                if (cbErase.Checked)
                    MessageBox.Show(this, Resources.EraseSignalsText, Resources.Warning,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                if (_fileInfo != null)
                    _fileInfo.ErasePrevious = cbErase.Checked;
            }
            else if (sender == cbDataCap)
            {
                if (_fileInfo != null)
                    _fileInfo.DatOptions.MBps = (cbDataCap.Checked ? (float)udDataCap.Value : 0);
            }
            else if (sender == udDataCap)
            {
                // Changing the value also checks the cap box. That raises CheckedChanged, which
                // stores the same MBps again.
                cbDataCap.Checked = true;
                if (_fileInfo != null)
                {
                    _fileInfo.DatOptions.MBps = (float)udDataCap.Value;
                }
            }
            else if (sender == cbInfoFields)
            {
                bool enable = cbInfoFields.Checked;
                udInfoModNr.Enabled = enable;
                tbInfoModName.Enabled = enable;

                gridInfoFields.Enabled = enable;
                btnAdd.Enabled = enable;
                // Remove is only enabled when a data row has focus.
                btnRemove.Enabled = enable && viewInfoFields.RowCount>0 && viewInfoFields.FocusedRowHandle >= 0;

                //gridview appearance depends on checkbox
                viewInfoFields.Appearance.SelectedRow.BackColor = enable ?
                    SystemColors.Highlight : SystemColors.Control;
                Color backcolor = enable ? SystemColors.Window : SystemColors.Control;
                viewInfoFields.Appearance.Empty.BackColor = backcolor;
                viewInfoFields.Appearance.Row.BackColor = backcolor;
                gridInfoFields.Enabled = enable;
                
                if (_fileInfo != null)
                {
                    _fileInfo.ExternalAccess = enable;
                }
            }
            else if(sender == tbInfoModName)
            {
                if (_fileInfo != null)
                {
                    _fileInfo.AccessPass = tbInfoModName.Text;
                }
            }
            else if (sender == udInfoModNr)
            {
                if (_fileInfo != null)
                {
                    // The value is a whole number, because the control has no decimal places.
                    _fileInfo.AccessModFirst = Decimal.ToInt32(udInfoModNr.Value);
                }
            }
		}

        //adds a new row with an unused channel number
        //and opens the editor of the info column
        private void OnGridRowAdded(object sender, EventArgs args)
        {
            // Starting at -1 gives channel 0 to the first row of an empty list. Otherwise the new
            // row takes the highest number plus one, so channels 3 and 7 give 8.
            int maxChanNr = -1;
            foreach (DatFileInfoField channelInfo in _fileInfo.ExtendedInfo)
            {
                maxChanNr = Math.Max(maxChanNr, channelInfo.ChannelNumber);
            }

            var newChan = new DatFileInfoField();
            newChan.ChannelNumber = ++maxChanNr;

            _fileInfo.ExtendedInfo.Add(newChan);
            viewInfoFields.RefreshData();
            btnRemove.Enabled = true;

            //set focus back to desired cell
            viewInfoFields.Focus();
            viewInfoFields.FocusedColumn = colInfo;
            // The view sorts by channel number, so the new list index is mapped to its row handle.
            // Because the new number is the highest, that row is the last one shown.
            viewInfoFields.FocusedRowHandle =
                viewInfoFields.GetRowHandle(_fileInfo.ExtendedInfo.Count - 1);

            viewInfoFields.ShowEditor();
            // The cast gives null when the info column uses the text editor, and the popup is then
            // skipped.
            ImageComboBoxEdit editable = viewInfoFields.ActiveEditor as ImageComboBoxEdit;
            if (editable == null)
                return;

            //forces expanded combobox
            editable.ShowPopup(); 
            editable.ShowPopup();
        }

        public event Action ValueChanged;

		#region IToolTab Members

		public System.Windows.Forms.Control Control
		{
			get { return this; }
		}

		public string Title
		{
			get { return Resources.OptionsDatCaption; }
		}

		public bool CanShowSettings
		{
			get { return true; }
		}

		public bool ShowSettings()
		{
			return true;
		}

		public void OnVisibility()
		{
		}

        public event EventHandler<ToolTabMessageEventArgs> ToolMessage;

        public string GUID
        {
            get { return "HdSv_Import_Options"; }
        }

        /// <summary>
        /// Tells listeners which tab raised the message by passing GUID.
        /// </summary>
        private void PostWarnMessage()
        {
            if (ToolMessage != null)
                ToolMessage(this, new ToolTabMessageEventArgs(GUID));
        }

		#endregion
	    protected override void Dispose( bool disposing )
	    {
	        if (disposing && (components != null))
	        {
	            components.Dispose();
	        }
	        base.Dispose(disposing);
	    }

        private void OnBtnRemoveAnnotation(object sender, EventArgs e)
        {
            int selected = viewInfoFields.FocusedRowHandle;
            // Row handles follow the sorted view order, so the handle is mapped to the index in
            // the list before the removal.
            int ind = viewInfoFields.GetDataSourceRowIndex(selected);
            _fileInfo.ExtendedInfo.RemoveAt(ind);
            viewInfoFields.RefreshData();

            // Keeps focus at the same position, clamped to the rows that remain. Removing the
            // focused last row of three moves focus from handle 2 to handle 1.
            if (viewInfoFields.RowCount > 0)
                viewInfoFields.FocusedRowHandle = Math.Max(0, Math.Min(viewInfoFields.RowCount - 1, selected));
            else
                btnRemove.Enabled = false;
        }

        /// <summary>
        /// Wired to CellValueChanging, so Key still holds the old value here. A name that merely
        /// copied the old key is cleared, so OnRowFocus can replace it with the new key.
        /// </summary>
        private void OnRowUnfocus(object sender, CellValueChangedEventArgs e)
        {
            if (e.RowHandle >= 0 && e.Column == colInfo)
            {
                DatFileInfoField fileField = _fileInfo.ExtendedInfo[viewInfoFields.GetDataSourceRowIndex(e.RowHandle)];
                if (fileField.Key == fileField.ChannelName)
                    fileField.ChannelName = "";
            }
        }

        /// <summary>
        /// Wired to CellValueChanged and runs after OnRowUnfocus. An empty name takes the new key,
        /// so Key "A" with name "A" changed to "B" ends with name "B", while a name the user typed
        /// is kept.
        /// </summary>
        private void OnRowFocus(object sender, CellValueChangedEventArgs e)
        {
            if (e.RowHandle >= 0 && e.Column == colInfo)
            {
                DatFileInfoField fileField = _fileInfo.ExtendedInfo[viewInfoFields.GetDataSourceRowIndex(e.RowHandle)];
                if (fileField.ChannelName == "")
                    fileField.ChannelName = fileField.Key;
            }
        }

	}
}
