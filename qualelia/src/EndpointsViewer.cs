/*
 * Lists endpoint strings one per row. Each string sits in a read-only text box beside a button
 * that copies it to the clipboard, and a Close button sits in a final row. Every text box gets the
 * width measured for the longest string. The form is sized from the table's laid-out size before
 * the table is docked to fill it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class EndpointsViewer : Form {
	private IContainer components;

	private TableLayoutPanel tableLayout;

	public EndpointsViewer(System.Collections.Generic.List<string> endpoints) {
		InitializeComponent();
		base.StartPosition = FormStartPosition.CenterParent;
		tableLayout.Controls.Clear();
		tableLayout.RowCount = endpoints.Count + 1;
		tableLayout.RowStyles.Clear();
		int num = 0;
		int num2 = 0;
		string text = "";
		foreach (string endpoint in endpoints) {
			if (endpoint.Length > text.Length) {
				text = endpoint;
			}
		}
		// Two extra characters keep the longest endpoint from being clipped in its box.
		text += "__";
		foreach (string endpoint2 in endpoints) {
			// Captured by the click handler below, so each button copies its own row's text.
			string ep = endpoint2;
			tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			TextBox textBox = new TextBox();
			textBox.Text = ep;
			textBox.ReadOnly = true;
			textBox.Anchor = AnchorStyles.Left;
			textBox.TextAlign = HorizontalAlignment.Left;
			textBox.Margin = new Padding(10, 1, 3, 1);
			Size size = TextRenderer.MeasureText(text, textBox.Font);
			textBox.Width = size.Width;
			textBox.Height = size.Height;
			// Post-increment puts the text box in column 0 and moves num to 1. The button's num--
			// then returns to column 0, and num2++ moves to the next row.
			tableLayout.Controls.Add(textBox, num++, num2);
			Button button = new Button();
			button.Image = qualelia.Icons.Gui.Standard.Images.Copy(16);
			button.UseVisualStyleBackColor = false;
			button.Size = new Size(28, 23);
			button.Margin = new Padding(2, 1, 7, 1);
			button.MouseClick += delegate(object sender, MouseEventArgs e) {
				Clipboard.SetText(ep);
			};
			tableLayout.Controls.Add(button, num--, num2++);
		}
		tableLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		Button button2 = new Button();
		button2.Text = "Close";
		button2.DialogResult = DialogResult.Cancel;
		button2.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
		button2.Margin = new Padding(2, 1, 7, 5);
		button2.MouseClick += btnClose_MouseClick;
		// ++num places Close in column 1 of the row after the last endpoint.
		tableLayout.Controls.Add(button2, ++num, num2++);
		tableLayout.SetColumnSpan(button2, 2);
		tableLayout.Refresh();
		base.Width = tableLayout.Width + 20;
		base.Height = tableLayout.Height + 60;
		tableLayout.Dock = DockStyle.Fill;
		// Once docked, the Close row takes the spare height, and its bottom anchor keeps the
		// button at the form's foot.
		tableLayout.RowStyles[tableLayout.RowStyles.Count - 1] = new RowStyle(SizeType.Percent, 100f);
	}

	protected override void Dispose(bool po) {
		if (po && components != null)
		{
			components.Dispose();
		}
		base.Dispose(po);
	}

	private void InitializeComponent() {
		this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
		this.SuspendLayout();
		this.tableLayout.AutoSize = true;
		this.tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayout.ColumnCount = 2;
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayout.Location = new System.Drawing.Point(0, 10);
		this.tableLayout.Name = "tableLayoutPanel1";
		this.tableLayout.RowCount = 2;
		this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
		this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayout.Size = new System.Drawing.Size(0, 0);
		this.tableLayout.TabIndex = 1;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(1142, 447);
		this.Controls.Add(this.tableLayout);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "EndpointsViewer";
		this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Available endpoints";
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void btnClose_MouseClick(object sender, MouseEventArgs e) {
		Close();
	}
}
