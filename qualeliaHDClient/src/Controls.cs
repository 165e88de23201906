using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using qualelia.HD.Client;
using qualelia.HD.Client.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Utilities.Forms.DX.ServerSelection;
using Images = qualelia.Icons.Gui.All.Images;

/// <summary>
/// Bar showing EditValue between hdcfb and hdcfc as percentage, with hdcfd decimals, in colour
/// hdcfe.
/// </summary>
public class hdcfao : Control
{
    private object editValue = 0f;

    public hdcfao()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        hdcfc = 100f;
        hdcfe = SystemColors.Highlight;
    }

    public float hdcfb { get; set; }
    public float hdcfc { get; set; }
    public int hdcfd { get; set; }
    public Color hdcfe { get; set; }

    public object EditValue
    {
        get { return editValue; }
        set
        {
            editValue = value;
            Invalidate();
        }
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        float value = Convert.ToSingle(editValue ?? 0f, CultureInfo.InvariantCulture);
        float share = hdcfc > hdcfb ? Math.Max(0f, Math.Min(1f, (value - hdcfb) / (hdcfc - hdcfb))) : 0f;
        Rectangle r = ClientRectangle;
        e.Graphics.FillRectangle(SystemBrushes.Window, r);
        if (Enabled)
            using (var brush = new SolidBrush(hdcfe))
                e.Graphics.FillRectangle(brush, r.X, r.Y, r.Width * share, r.Height);
        e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
        if (Enabled)
            TextRenderer.DrawText(e.Graphics, (share * 100f).ToString("F" + Math.Max(0, hdcfd)) + " %", Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
    }
}

/// <summary>
/// Bar of the signals in use (hdcfj) against the signals the licence allows (hdcfh); hdcfi when
/// the licence sets no limit.
/// </summary>
public class hdcfbp : Control
{
    private int maximum;
    private bool unlimited;
    private int value;

    public hdcfbp()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    public int hdcfh
    {
        get { return maximum; }
        set { maximum = value; Invalidate(); }
    }

    public bool hdcfi
    {
        get { return unlimited; }
        set { unlimited = value; Invalidate(); }
    }

    public int hdcfj
    {
        get { return value; }
        set { this.value = value; Invalidate(); }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Rectangle r = ClientRectangle;
        e.Graphics.FillRectangle(SystemBrushes.Window, r);
        float share = unlimited || maximum <= 0 ? 0f : Math.Min(1f, (float)value / maximum);
        using (var brush = new SolidBrush(share >= 1f ? Color.IndianRed : SystemColors.Highlight))
            e.Graphics.FillRectangle(brush, r.X, r.Y, r.Width * share, r.Height);
        e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
        string text = unlimited ? value.ToString(CultureInfo.CurrentCulture) : value + " / " + maximum;
        TextRenderer.DrawText(e.Graphics, text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
    }
}

/// <summary>
/// Grid cell editor of a progress value from hdcfe to hdcff.
/// </summary>
public class hdcfax : RepositoryItem
{
    public hdcfax()
    {
        hdcff = 100f;
    }

    public float hdcfe { get; set; }
    public float hdcff { get; set; }
}

/// <summary>
/// Time line of the time ranges of its items (hdcfap): zooms with hdcfq, shows all with hdcfo.
/// </summary>
public class hdcfaq : Control
{
    /// <summary>
    /// A row of the time line: its ranges, colour (hdcfr), label (hdcfp), drawn as outlines only
    /// unless hdcfq.
    /// </summary>
    public class hdcfa
    {
        public hdcfa(hdcfaq owner, List<TimeRangeUtc> ranges)
        {
            Ranges = ranges ?? new List<TimeRangeUtc>();
            hdcfq = true;
        }

        public List<TimeRangeUtc> Ranges { get; }
        public Color hdcfr { get; set; }
        public bool hdcfq { get; set; }
        public string hdcfp { get; set; }
    }

    private hdcfa[] items = new hdcfa[0];
    private readonly TimeLineView view = new TimeLineView();

    public hdcfaq()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        hdcfas = Font;
    }

    public hdcfa[] hdcfap
    {
        get { return items; }
        set { items = value ?? new hdcfa[0]; }
    }

    public Font hdcfas { get; set; }

    /// <summary>
    /// Margin around the time line in pixels.
    /// </summary>
    public int hdcfam { get; set; }

    /// <summary>
    /// Shows the whole time of all items.
    /// </summary>
    public void hdcfo()
    {
        view.Fit(items.SelectMany(i => i.Ranges));
    }

    /// <summary>
    /// Zooms by factor around the relative position (0 left, 1 right).
    /// </summary>
    public void hdcfq(double position, double factor)
    {
        view.Zoom(position, factor);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(BackColor);
        Rectangle area = Rectangle.Inflate(ClientRectangle, -hdcfam, -hdcfam);
        hdcfa[] rows = items;
        if (rows.Length == 0 || !view.IsValid || area.Width <= 0)
            return;
        int rowHeight = Math.Max(8, (area.Height - hdcfas.Height) / rows.Length);
        for (int i = 0; i < rows.Length; i++)
        {
            int y = area.Y + i * rowHeight;
            using (var brush = new SolidBrush(rows[i].hdcfr))
            using (var pen = new Pen(rows[i].hdcfr))
                foreach (TimeRangeUtc range in rows[i].Ranges.Where(r => r.IsValid()))
                {
                    RectangleF rect = view.Bar(range, area.Width, y + 2, rowHeight - 4);
                    rect.Offset(area.X, 0);
                    if (rows[i].hdcfq)
                        e.Graphics.FillRectangle(brush, rect);
                    else
                        e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            if (!string.IsNullOrEmpty(rows[i].hdcfp))
                TextRenderer.DrawText(e.Graphics, rows[i].hdcfp, hdcfas, new Point(area.X, y), ForeColor);
        }
        string from = view.TimeAt(0).ToLocalTime().ToString("g");
        string to = view.TimeAt(1).ToLocalTime().ToString("g");
        TextRenderer.DrawText(e.Graphics, from, hdcfas, new Point(area.X, area.Bottom - hdcfas.Height), ForeColor);
        Size size = TextRenderer.MeasureText(to, hdcfas);
        TextRenderer.DrawText(e.Graphics, to, hdcfas, new Point(area.Right - size.Width, area.Bottom - hdcfas.Height), ForeColor);
    }
}

/// <summary>
/// Chooses an HD server (host and port) and connects a user connection to it (hdcfy); raises
/// hdcfb when connected and hdcfa when disconnected.
/// </summary>
public class hdcfbt : UserControl
{
    private readonly TextBox tbHost = new TextBox { Width = 180, Text = "localhost" };
    private readonly NumericUpDown udPort = new NumericUpDown { Maximum = 65535, Width = 70 };
    private readonly Button btnConnect = new Button { AutoSize = true };
    private List<ReaderFeature> features;
    private hdcfck connection;

    public hdcfbt()
    {
        var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
        layout.Controls.Add(new Label { Text = "Server", AutoSize = true, Anchor = AnchorStyles.Left });
        layout.Controls.Add(tbHost);
        layout.Controls.Add(new Label { Text = "Port", AutoSize = true, Anchor = AnchorStyles.Left });
        layout.Controls.Add(udPort);
        layout.Controls.Add(btnConnect);
        Controls.Add(layout);
        Height = 34;
        hdcfaf = ConnectCaption.ConnectOpen;
        btnConnect.Click += OnConnectClick;
    }

    public event EventHandler hdcfa;
    public event EventHandler hdcfb;

    /// <summary>
    /// The connection to the chosen server (null before the first connect).
    /// </summary>
    public hdcfck hdcfy => connection;

    public int hdcfaa
    {
        get { return (int)udPort.Value; }
        set { udPort.Value = Math.Max(0, Math.Min(65535, value)); }
    }

    /// <summary>
    /// Whether the local computer may be chosen.
    /// </summary>
    public bool hdcfae { get; set; }

    private ConnectCaption caption;

    /// <summary>
    /// Caption of the connect button.
    /// </summary>
    public ConnectCaption hdcfaf
    {
        get { return caption; }
        set
        {
            caption = value;
            btnConnect.Text = value == ConnectCaption.ConnectOpen ? "Connect and open" : "Connect";
        }
    }

    /// <summary>
    /// The features the server must offer, and the login to use (null: ask).
    /// </summary>
    public void hdcff(List<ReaderFeature> requiredFeatures, HdUserLoginInfo loginInfo)
    {
        features = requiredFeatures;
        if (loginInfo != null)
        {
            Connection().UserLoginInfo.UserName = loginInfo.UserName;
            Connection().UserLoginInfo.Password = loginInfo.Password;
            Connection().UserLoginInfo.UseCurrentWindowsUser = loginInfo.UseCurrentWindowsUser;
        }
    }

    private hdcfck Connection()
    {
        if (connection == null)
        {
            connection = global::hdcfae.hdcfa(HdUserType.PdaClient);
            connection.Authenticate(hdcds.hdca(connection.Authenticate(null)));
            connection.DisableAutoReconnect = true;
        }
        return connection;
    }

    private void OnConnectClick(object sender, EventArgs e)
    {
        string host = tbHost.Text.Trim();
        if (!hdcfae && HdClientLocal.IsLocal(host))
        {
            MessageBox.Show(this, "Choose another server than this computer.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        hdcfck reader = Connection();
        if (reader.IsConnected())
        {
            reader.Disconnect();
            hdcfa?.Invoke(this, EventArgs.Empty);
        }
        reader.UserLoginInfo.Parent = this;
        reader.UserLoginOptions = HdUserLoginOptions.Failure;
        reader.ConnectEx(host, hdcfaa, features);
        hdcfb?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// Whether a host name names the local computer.
/// </summary>
internal static class HdClientLocal
{
    internal static bool IsLocal(string host)
    {
        return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
            || string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
            || host == "127.0.0.1" || host == "::1";
    }
}

/// <summary>
/// Images of stores by type, for backups and for disabled stores, and of signals by logical
/// type; hdcfa holds them for image lists with the indices hdcff and hdcfc give.
/// </summary>
public static class hdcfcp
{
    private static readonly HdStoreType[] types = { HdStoreType.Time, HdStoreType.Event, HdStoreType.Length, HdStoreType.DynEvent };
    private static ImageList images;

    private static Image Base(HdStoreType type, bool backup)
    {
        if (backup)
            return Images.DatabaseAttachment(16);
        switch (type)
        {
            case HdStoreType.Length: return Images.Table(16);
            case HdStoreType.Event:
            case HdStoreType.DynEvent: return Images.ScheduleCalendarDate(16);
            default: return Images.Database(16);
        }
    }

    /// <summary>
    /// Image of a store: its type, whether it is a backup, greyed when disabled.
    /// </summary>
    public static Image hdcfi(HdStoreType type, bool backup, bool enabled)
    {
        Image image = Base(type, backup);
        if (enabled)
            return image;
        var grey = new Bitmap(image.Width, image.Height);
        using (Graphics g = Graphics.FromImage(grey))
            ControlPaint.DrawImageDisabled(g, image, 0, 0, Color.Transparent);
        return grey;
    }

    public static Image hdcfh(HdStoreType type, bool backup)
    {
        return hdcfi(type, backup, true);
    }

    /// <summary>
    /// Store images: per type enabled, disabled, backup; then the signal images.
    /// </summary>
    public static ImageList hdcfa
    {
        get
        {
            if (images == null)
            {
                var list = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
                foreach (HdStoreType type in types)
                {
                    list.Images.Add(hdcfi(type, false, true));
                    list.Images.Add(hdcfi(type, false, false));
                    list.Images.Add(hdcfi(type, true, true));
                }
                list.Images.Add(Images.FlashOutline(16));
                list.Images.Add(Images.CheckmarkGreen(16));
                list.Images.Add(Images.FileDocumentOutline(16));
                list.Images.Add(Images.ScheduleCalendarDate(16));
                images = list;
            }
            return images;
        }
    }

    public static int hdcff(HdStoreType type, bool backup, bool enabled)
    {
        return Array.IndexOf(types, type) * 3 + (backup ? 2 : enabled ? 0 : 1);
    }

    /// <summary>
    /// Index of the image of a signal: analog, digital, text or event.
    /// </summary>
    public static int hdcfc(LogicalType type)
    {
        int first = types.Length * 3;
        if (type == LogicalType.TimeDigital || type == LogicalType.LengthDigital)
            return first + 1;
        if (type == LogicalType.TimeText || type == LogicalType.LengthText)
            return first + 2;
        if (type == LogicalType.Event || type == LogicalType.DynEvent)
            return first + 3;
        return first;
    }
}

/// <summary>
/// Prepares the client's texts for the program's language: the feature names follow the
/// current UI culture.
/// </summary>
public static class hdcfdb
{
    public static void hdcfa()
    {
        ReaderFeature.UpdateLocalization();
        WriterFeature.UpdateLocalization();
    }
}
