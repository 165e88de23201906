using System.Drawing;
using System.Security;
using System.Windows.Forms;

/// <summary>
/// Asks for the credentials of an administrator, to start this program again with their rights.
/// </summary>
internal class hdstatas : Form
{
	private readonly Label lblMessage = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(8) };
	private readonly TextBox tbUser = new TextBox { Dock = DockStyle.Fill };
	private readonly TextBox tbPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

	public hdstatas()
	{
		Size = new Size(420, 200);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterScreen;
		MinimizeBox = MaximizeBox = false;
		var fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
		fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		fields.Controls.Add(new Label { Text = "User name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		fields.Controls.Add(tbUser, 1, 0);
		fields.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		fields.Controls.Add(tbPassword, 1, 1);
		var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
		var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(btnCancel);
		buttons.Controls.Add(btnOk);
		Controls.Add(fields);
		Controls.Add(buttons);
		Controls.Add(lblMessage);
		AcceptButton = btnOk;
		CancelButton = btnCancel;
	}

	/// <summary>
	/// The text above the fields.
	/// </summary>
	public string hdstatn
	{
		get { return lblMessage.Text; }
		set { lblMessage.Text = value; }
	}

	/// <summary>
	/// The caption.
	/// </summary>
	public string hdstato
	{
		get { return Text; }
		set { Text = value; }
	}

	public string hdstatj => tbUser.Text;

	public SecureString hdstatk
	{
		get
		{
			var password = new SecureString();
			foreach (char c in tbPassword.Text)
			{
				password.AppendChar(c);
			}
			password.MakeReadOnly();
			return password;
		}
	}
}
