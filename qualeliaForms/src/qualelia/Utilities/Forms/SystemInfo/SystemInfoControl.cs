using System.Collections.Generic;
using System.Windows.Forms;

namespace qualelia.Utilities.Forms.SystemInfo
{
	/// <summary>
	/// Shows and edits the descriptive information (name/value pairs) kept for a system: the
	/// host it belongs to above a grid of its entries. Edits go back into the entries given
	/// to LoadSystemMetaData only on SaveSystemMetaData.
	/// </summary>
	public class SystemInfoControl : UserControl
	{
		private readonly Label hostLabel = new Label { AutoSize = true, Dock = DockStyle.Top };
		private readonly DataGridView grid = new DataGridView
		{
			Dock = DockStyle.Fill,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
			RowHeadersVisible = false
		};
		private IDictionary<string, string> metaData;

		public SystemInfoControl()
		{
			grid.Columns.Add("Name", "Name");
			grid.Columns.Add("Value", "Value");
			Controls.Add(grid);
			Controls.Add(hostLabel);
		}

		public void LoadSystemMetaData(string host, IDictionary<string, string> info)
		{
			metaData = info;
			hostLabel.Text = host;
			grid.Rows.Clear();
			foreach (KeyValuePair<string, string> entry in info)
				grid.Rows.Add(entry.Key, entry.Value);
		}

		/// <summary>
		/// Writes the grid into the entries: rows without a name are dropped, a name given twice
		/// keeps its last value.
		/// </summary>
		public void SaveSystemMetaData()
		{
			if (metaData == null)
				return;
			grid.EndEdit();
			metaData.Clear();
			foreach (DataGridViewRow row in grid.Rows)
			{
				string name = row.Cells[0].Value as string;
				if (!row.IsNewRow && !string.IsNullOrWhiteSpace(name))
					metaData[name.Trim()] = row.Cells[1].Value as string ?? string.Empty;
			}
		}
	}
}
