using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A page of the wizard (hdcfda).
/// </summary>
public interface hdcfdd
{
    /// <summary>
    /// Raised when the page hands over its data, as it is left forward.
    /// </summary>
    event Action hdcfa;

    /// <summary>
    /// The page's control.
    /// </summary>
    Control hdcfb { get; }

    /// <summary>
    /// Title of the page.
    /// </summary>
    string hdcfd { get; }

    /// <summary>
    /// Whether the page is complete, so the wizard may go on.
    /// </summary>
    bool hdcfe { get; }

    /// <summary>
    /// Leaves the page forward: checks and hands over its data; false stays on the page.
    /// </summary>
    bool hdcfp();

    /// <summary>
    /// The page is shown.
    /// </summary>
    void hdcfq();
}

/// <summary>
/// A control that names the help topic for its content and tells when it changes.
/// </summary>
public interface hdcfcm
{
    string hdcfab { get; }

    event EventHandler<hdcfcl> hdcfac;
}

/// <summary>
/// Names the help topic that applies now.
/// </summary>
public class hdcfcl : EventArgs
{
    public hdcfcl(string helpTopic)
    {
        hdcfb = helpTopic;
    }

    public string hdcfb { get; }
}

/// <summary>
/// Wizard: shows its pages (hdcfz) one after the other with Back, Next/Finish and Cancel. Next
/// asks the page to hand over its data (hdcfdd.hdcfp); a handler can keep the wizard on the page
/// by setting hdcfaa. Finish on the last page closes with OK.
/// </summary>
public class hdcfda : Form
{
    private readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(SystemFonts.DefaultFont.FontFamily, 11f, FontStyle.Bold), Padding = new Padding(8, 8, 0, 0) };
    private readonly Panel pnlPage = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
    private readonly Button btnBack = new Button { Text = "< Back", AutoSize = true };
    private readonly Button btnNext = new Button { Text = "Next >", AutoSize = true };
    private readonly Button btnCancel = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
    private List<hdcfdd> pages = new List<hdcfdd>();
    private int index = -1;

    public hdcfda()
    {
        Size = new Size(700, 560);
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = false;
        ShowInTaskbar = false;
        var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };
        buttons.Controls.Add(btnCancel);
        buttons.Controls.Add(btnNext);
        buttons.Controls.Add(btnBack);
        Controls.Add(pnlPage);
        Controls.Add(buttons);
        Controls.Add(lblTitle);
        CancelButton = btnCancel;
        btnBack.Click += (s, e) => ShowPage(index - 1);
        btnNext.Click += OnNext;
    }

    /// <summary>
    /// Raised when the help topic of the page shown changes.
    /// </summary>
    public event EventHandler<hdcfcl> hdcfac;

    /// <summary>
    /// Set by a handler while a page is left: stay on the page.
    /// </summary>
    public bool hdcfaa { get; set; }

    /// <summary>
    /// The pages, in order.
    /// </summary>
    public List<hdcfdd> hdcfz
    {
        get { return pages; }
        set
        {
            pages = value ?? new List<hdcfdd>();
            foreach (hdcfdd page in pages)
            {
                var help = page as hdcfcm;
                if (help != null)
                    help.hdcfac += (s, e) => hdcfac?.Invoke(this, e);
            }
        }
    }

    /// <summary>
    /// Enables going on from the page shown.
    /// </summary>
    public void hdcfh(bool enabled)
    {
        if (InvokeRequired)
            BeginInvoke(new Action<bool>(hdcfh), enabled);
        else
            btnNext.Enabled = enabled;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        ShowPage(0);
    }

    private void ShowPage(int newIndex)
    {
        if (newIndex < 0 || newIndex >= pages.Count)
            return;
        index = newIndex;
        hdcfdd page = pages[index];
        pnlPage.Controls.Clear();
        page.hdcfb.Dock = DockStyle.Fill;
        pnlPage.Controls.Add(page.hdcfb);
        lblTitle.Text = page.hdcfd;
        btnBack.Enabled = index > 0;
        btnNext.Text = index == pages.Count - 1 ? "Finish" : "Next >";
        page.hdcfq();
        btnNext.Enabled = page.hdcfe;
        var help = page as hdcfcm;
        if (help != null)
            hdcfac?.Invoke(this, new hdcfcl(help.hdcfab));
    }

    private void OnNext(object sender, EventArgs e)
    {
        hdcfaa = false;
        if (!pages[index].hdcfp() || hdcfaa)
            return;
        if (index == pages.Count - 1)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        else
            ShowPage(index + 1);
    }
}
