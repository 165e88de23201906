using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Client;
using qualelia.HD.Common;

/// <summary>
/// Dialog that runs an action (hdcfd) when shown and lists the messages it reports; it can be
/// closed once the action has ended.
/// </summary>
public class hdcfdc : Form
{
    public delegate void hdcfa(hdcfdc dialog);

    private readonly Label lblCaption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 36, Padding = new Padding(8) };
    private readonly ListBox lbMessages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
    private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 14 };
    private readonly Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right, Enabled = false };
    private hdcfa action;
    private bool error;
    private DateTime lastMessage = DateTime.UtcNow;

    public hdcfdc(string caption)
    {
        Text = caption;
        lblCaption.Text = caption;
        Size = new Size(560, 380);
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = false;
        ShowInTaskbar = false;
        var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        bottom.Controls.Add(btnClose);
        Controls.Add(lbMessages);
        Controls.Add(progress);
        Controls.Add(bottom);
        Controls.Add(lblCaption);
        AcceptButton = btnClose;
    }

    /// <summary>
    /// The dialog only shows messages: no progress bar, closable at once.
    /// </summary>
    public bool hdcfl { get; set; }

    /// <summary>
    /// UTC time of the last message (or of the start).
    /// </summary>
    public DateTime hdcfk => lastMessage;

    /// <summary>
    /// The action to run when the dialog is shown; it reports through hdcfe and hdcff.
    /// </summary>
    public void hdcfd(hdcfa action)
    {
        this.action = action;
    }

    /// <summary>
    /// Whether no error was reported.
    /// </summary>
    public bool hdcfh()
    {
        return !error;
    }

    public void hdcfe(HdValidationMessage message)
    {
        lastMessage = DateTime.UtcNow;
        if (message.Type == HdValidationType.Error)
            error = true;
        string line = new string(' ', Math.Max(0, (int)message.Indention) * 2) + message.Text;
        if (InvokeRequired)
            BeginInvoke(new Action(() => lbMessages.Items.Add(line)));
        else
            lbMessages.Items.Add(line);
    }

    public void hdcff(HdValidationMessage[] messages)
    {
        hdcff((IEnumerable<HdValidationMessage>)messages);
    }

    public void hdcff(IEnumerable<HdValidationMessage> messages)
    {
        if (messages != null)
            foreach (var message in messages)
                hdcfe(message);
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        lastMessage = DateTime.UtcNow;
        if (hdcfl || action == null)
        {
            action?.Invoke(this);
            Finish();
            return;
        }
        var thread = new Thread(() =>
        {
            try
            {
                action(this);
            }
            catch (Exception ex)
            {
                hdcfe(new HdValidationMessage(HdValidationType.Error, ex.Message));
            }
            BeginInvoke(new Action(Finish));
        });
        thread.IsBackground = true;
        thread.Start();
    }

    private void Finish()
    {
        progress.Visible = false;
        btnClose.Enabled = true;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (!btnClose.Enabled && e.CloseReason == CloseReason.UserClosing)
            e.Cancel = true;
        base.OnFormClosing(e);
    }
}

/// <summary>
/// Buttons of the choice dialog.
/// </summary>
public enum hdcfbc
{
    /// <summary>
    /// OK and Cancel.
    /// </summary>
    hdcfg = 6,
}

/// <summary>
/// Icon of the choice dialog.
/// </summary>
public enum hdcfbd
{
    /// <summary>
    /// A warning.
    /// </summary>
    hdcfk = 10,
}

/// <summary>
/// A choice of the choice dialog: its id and text.
/// </summary>
public class hdcfbg
{
    public hdcfbg(int id, string text)
    {
        Id = id;
        Text = text;
    }

    public int Id { get; }
    public string Text { get; }
}

/// <summary>
/// Asks the user to pick one of several choices.
/// </summary>
public class hdcfbh
{
    public string hdcfz { get; set; }
    public string hdcfx { get; set; }
    public hdcfbc hdcfaa { get; set; }
    public hdcfbd hdcfab { get; set; }
    public hdcfbg[] hdcfaf { get; set; }

    /// <summary>
    /// Offers "Do not ask again".
    /// </summary>
    public bool hdcfaj { get; set; }

    /// <summary>
    /// The dialog shows on its own, without an owner.
    /// </summary>
    public bool hdcfau { get; set; }

    /// <summary>
    /// Shows the dialog; returns the id of the choice, -1 when cancelled. dontAskAgain tells
    /// whether the user ticked "Do not ask again".
    /// </summary>
    public int Show(IWin32Window owner, out bool dontAskAgain)
    {
        using (var form = new Form { Text = hdcfx, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ShowInTaskbar = false })
        {
            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
            var icon = hdcfab == hdcfbd.hdcfk ? SystemIcons.Warning : SystemIcons.Question;
            layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
            layout.Controls.Add(new Label { Text = hdcfz, AutoSize = true, MaximumSize = new Size(420, 0) });
            var choices = (hdcfaf ?? new hdcfbg[0]).Select(c => new RadioButton { Text = c.Text, Tag = c.Id, AutoSize = true }).ToList();
            if (choices.Count > 0)
                choices[0].Checked = true;
            choices.ForEach(c => layout.Controls.Add(c));
            var cbAgain = new CheckBox { Text = "Do not ask again", AutoSize = true, Visible = hdcfaj };
            layout.Controls.Add(cbAgain);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(ok);
            if (hdcfaa == hdcfbc.hdcfg)
                buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            layout.Controls.Add(buttons);
            form.Controls.Add(layout);
            form.AcceptButton = ok;
            DialogResult result = form.ShowDialog(hdcfau ? null : owner);
            dontAskAgain = cbAgain.Checked;
            RadioButton chosen = choices.FirstOrDefault(c => c.Checked);
            return result == DialogResult.OK && chosen != null ? (int)chosen.Tag : -1;
        }
    }
}

/// <summary>
/// Lets the user choose a folder.
/// </summary>
public class hdcfas : IDisposable
{
    private readonly FolderBrowserDialog dialog = new FolderBrowserDialog { ShowNewFolderButton = true };

    /// <summary>
    /// The folder shown first.
    /// </summary>
    public string hdcfp
    {
        get { return dialog.SelectedPath; }
        set { dialog.SelectedPath = value ?? string.Empty; }
    }

    /// <summary>
    /// The folder chosen.
    /// </summary>
    public string hdcfr => dialog.SelectedPath;

    public DialogResult hdcfa()
    {
        return dialog.ShowDialog();
    }

    public DialogResult hdcfb(IWin32Window owner)
    {
        return dialog.ShowDialog(owner);
    }

    public void Dispose()
    {
        dialog.Dispose();
    }
}

namespace qualelia.HD.Client
{
    /// <summary>
    /// Sends the parts of an upload to the server (IHdTransferContract.UploadData/UploadFinished).
    /// </summary>
    public interface IHdTransferUploader
    {
        void UploadData(int transferId, int order, byte[] data);
        void UploadFinished(int transferId, int order);
    }
}

/// <summary>
/// Shows the progress of a file transfer with the server: a download writes the data the server
/// sends into a stream (hdcfa), an upload sends a stream (hdcfb). Closes with OK when the
/// transfer finished, with Cancel when it failed.
/// </summary>
[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
public class hdcfcz : Form, IHdTransferCallback
{
    private const int PartSize = 65536;
    private readonly bool showMessages;
    private readonly bool closeWhenDone;
    private readonly Label lblState = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8) };
    private readonly ListBox lbMessages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
    private readonly Button btnClose = new Button { Text = "Cancel", Anchor = AnchorStyles.Right };
    private int transferId = -1;
    private Stream target;
    private Stream source;
    private IHdTransferUploader uploader;
    private long bytes;
    private bool done;

    public hdcfcz(bool showMessages, bool closeWhenDone)
    {
        this.showMessages = showMessages;
        this.closeWhenDone = closeWhenDone;
        Text = "Transfer";
        Size = new Size(420, showMessages ? 300 : 140);
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = false;
        ShowInTaskbar = false;
        var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
        bottom.Controls.Add(btnClose);
        if (showMessages)
            Controls.Add(lbMessages);
        Controls.Add(bottom);
        Controls.Add(lblState);
        btnClose.Click += (s, e) => { DialogResult = done ? DialogResult.OK : DialogResult.Cancel; Close(); };
    }

    /// <summary>
    /// Download: the data of the transfer goes into target.
    /// </summary>
    public void hdcfa(int id, Stream target)
    {
        transferId = id;
        this.target = target;
    }

    /// <summary>
    /// Upload: the data of source goes to the server through uploader when the dialog is shown.
    /// </summary>
    public void hdcfb(int id, Stream source, IHdTransferUploader uploader)
    {
        transferId = id;
        this.source = source;
        this.uploader = uploader;
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // a transfer that ended before the dialog had its window ends here
        if (done)
        {
            ShowFinished();
            return;
        }
        Report("0 bytes");
        if (source == null || uploader == null)
            return;
        var thread = new Thread(() =>
        {
            try
            {
                int order = 0;
                var buffer = new byte[PartSize];
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    uploader.UploadData(transferId, order++, buffer.Take(read).ToArray());
                    bytes += read;
                    Report(bytes + " bytes");
                }
                uploader.UploadFinished(transferId, order);
            }
            catch (Exception ex)
            {
                Fail(ex.Message);
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }

    private void OnUi(Action action)
    {
        if (IsHandleCreated)
            BeginInvoke(action);
    }

    private void Report(string text)
    {
        OnUi(() => lblState.Text = text);
    }

    private void Fail(string message)
    {
        OnUi(() =>
        {
            if (showMessages && message != null)
                lbMessages.Items.Add(message);
            DialogResult = DialogResult.Cancel;
            Close();
        });
    }

    public void TransferData(int id, int order, byte[] data)
    {
        if (id != transferId || target == null || data == null)
            return;
        target.Write(data, 0, data.Length);
        bytes += data.Length;
        Report(bytes + " bytes");
    }

    public void TransferMessage(int id, HdValidationMessage message)
    {
        if (id == transferId && showMessages)
            OnUi(() => lbMessages.Items.Add(message.Text));
    }

    public void TransferFailed(int id)
    {
        if (id == transferId)
            Fail("The transfer failed");
    }

    public void TransferFinished(int id, int order)
    {
        if (id != transferId)
            return;
        done = true;
        OnUi(ShowFinished);
    }

    private void ShowFinished()
    {
        lblState.Text = bytes + " bytes, finished";
        btnClose.Text = "OK";
        if (closeWhenDone)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    public void Disconnect(string message)
    {
        Fail(message);
    }
}
