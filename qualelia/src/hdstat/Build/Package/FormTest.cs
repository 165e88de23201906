/*
 * Hosts a test harness that connects to an event store and writes generated event data to it once
 * per second. ServerControl supplies the reader and connection state, and EventControl is switched
 * between read-only and editable as the connection changes. Start runs three steps in order: build
 * a config, apply it through the writer manager, then create a writer. Only then is the timer
 * enabled, and each tick writes one batch built from the config's signals. Stop, which Dispose
 * also calls, turns off the timer and releases the writer before the manager is disposed.
 */
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.PlugIn;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace hdStat.Build.Package
{
  public class FormTest : Form
  {
    /// <summary>
    /// Index into the current user's StoreRights; both the range check and the allowed-store lookup
    /// read this same entry.
    /// </summary>
    private const int StoreRightIndex = 1;

    private readonly HdServerReader reader;
    /// <summary>
    /// Created in the constructor and disposed in Dispose; it outlives any writer it creates.
    /// </summary>
    private IHdWriterManager writerManager;
    /// <summary>
    /// Non-null only after btStart_Click succeeds and before btStop_Click; timer1_Tick checks it
    /// before writing.
    /// </summary>
    private IHdWriter writer = null;
    /// <summary>
    /// Set by btStart_Click and read by CreateData on every tick to size each item's fields.
    /// </summary>
    private SlimEventWriterConfig config = null;
    private System.ComponentModel.IContainer components;
    private ServerControl ctrlServer;
    private EventControl ctrlEvent;
    private Panel panel1;
    private Button button2;
    private Button button1;
    private Button btStop;
    private Button btStart;
    private Timer timer1;
    private Button btnNote;

    public FormTest()
    {
      InitializeComponent();

      // ctrlServer exists only after InitializeComponent, so hooking its event and taking its
      // Reader must come after that call.
      writerManager = HdClientFactory.CreateWriterManager();
      ctrlServer.ConnectionChanged += ctrlServer_ConnectionChanged;
      ctrlServer.StoreTypes = new[] { HdStoreType.Event };
      reader = ctrlServer.Reader;
      ctrlEvent.Initialize(
        reader, new List<string>(), false);
    }

    private void ctrlServer_ConnectionChanged(object sender, System.EventArgs e)
    {
      // Connection changes may be raised off the UI thread, so the handler re-posts itself to the
      // form's thread before touching controls.
      if (InvokeRequired)
      {
        BeginInvoke(new Action<object, System.EventArgs>(ctrlServer_ConnectionChanged), new object[] { sender, e });
        return;
      }

      if (!ctrlServer.Reader.IsConnected())
      {
        ctrlEvent.ReadOnlyMode = true;
        ctrlEvent.AllowedStores = null;
        return;
      }

      ctrlEvent.ReadOnlyMode = false;
      // If the user is not a PdaClientUser, the method returns before the configuration is
      // reapplied.
      var user = ctrlServer.Reader.UserManager.GetCurrentUser() as PdaClientUser;

      if (user == null)
        return;

      // Example: with an active user manager, a restricted range, allowed stores {"A","B"} and
      // StoreName "B", the result is ["B"]; with StoreName "C" it is empty. With an active manager
      // and any other range, neither branch runs and AllowedStores keeps its previous value.
      if (ctrlServer.Reader.UserManager.IsActive() && user.StoreRights[StoreRightIndex].StoreRange ==
          PdaClientUser.HdStoreRight.StoreRightRange.RestrictedToSelectedStores)
        ctrlEvent.AllowedStores = user.StoreRights[StoreRightIndex].AllowedStores.Contains(
          ctrlServer.StoreName)
          ? new List<string> { ctrlServer.StoreName }
          : new List<string>();
      else if (!ctrlServer.Reader.UserManager.IsActive() ||
               user.StoreRights[StoreRightIndex].StoreRange ==
               PdaClientUser.HdStoreRight.StoreRightRange.AllStores)
        ctrlEvent.AllowedStores = new List<string> { ctrlServer.StoreName };

      ctrlEvent.ApplyConfiguration(ctrlEvent.GetConfiguration());
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        ctrlServer.ConnectionChanged -= ctrlServer_ConnectionChanged;
        // Stopping first disables the timer and disposes the writer, so no tick writes through a
        // writer whose manager is already gone.
        btStop_Click(null, null);

        if (writerManager != null)
        {
          writerManager.Dispose();
          writerManager = null;
        }

        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
      var numericFields = new List<Tuple<string, string>>
      {
        Tuple.Create("Num1", "10"),
        Tuple.Create("Num2", "20"),
        Tuple.Create("Num3", "30")
      };
      var textFields = new List<Tuple<string, string>>
      {
        Tuple.Create("Text1", "T10"),
        Tuple.Create("Text2", "T20")
      };
    }

    private void button2_Click(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// The items are copied into a list to get a count, then only the first element of each tuple
    /// is kept; ("Num1","10"),("Num2","20") gives ["Num1","Num2"].
    /// </summary>
    private string[] GetNames(IEnumerable<Tuple<string, string>> items)
    {
      var list = new List<Tuple<string, string>>(items);
      var names = new string[list.Count];

      for (var t = 0; t < list.Count; t++)
        names[t] = list[t].Item1;

      return names;
    }

    private string[] GetNames(IEnumerable<Tuple<string, string, string>> items)
    {
      var list = new List<Tuple<string, string, string>>(items);
      var names = new string[list.Count];

      for (var t = 0; t < list.Count; t++)
        names[t] = list[t].Item1;

      return names;
    }

    private SlimEventWriterConfig CreateConfig()
    {
      var storeId = new HdStoreId(ctrlServer.Server, ctrlServer.Port, ctrlServer.StoreName);

      return null;
    }

    private void SignalsCallback(HdValidationMessage[] messages)
    {
    }

    private bool SetConfig(SlimEventWriterConfig writerConfig, out IHdWriterSummary summary)
    {
      // EndConfig in the finally block pairs with this StartConfig whether SetConfig returns,
      // fails or throws.
      writerManager.StartConfig();
      summary = null;

      try
      {
        summary = writerManager.SetConfig(writerConfig, summary, SignalsCallback);

        // Any result other than OK, or any exception, reports failure, and btStart_Click then
        // leaves the timer off.
        if (summary.Result == WriterConfigResult.OK)
          return true;

        return false;
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        writerManager.EndConfig();
      }
    }

    private bool CreateWriter(IHdWriterSummary summary)
    {
      // Same bracketing as SetConfig: EndCreate always follows StartCreate.
      writerManager.StartCreate();

      try
      {
        writer = writerManager.CreateWriter(summary, true, SignalsCallback);

        return true;
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        writerManager.EndCreate();
      }
    }

    private EventWriterData CreateData()
    {
      var items = new List<EventWriterItem>();

      // Each signal's position in config.Signals is used as its item index. Example:
      // FloatFieldLength 3 and TextFieldLength 2 give floats [0,1,2] and texts ["T0","T1"].
      for (var t = 0; t < config.Signals.Length; t++)
      {
        var signal = config.Signals[t];
        var floatValues = new float[signal.FloatFieldLength];

        for (var i = 0; i < signal.FloatFieldLength; i++)
          floatValues[i] = i;

        var textValues = new string[signal.TextFieldLength];

        for (var i = 0; i < signal.TextFieldLength; i++)
          textValues[i] = "T" + i;

        items.Add(new EventWriterItem(t, DateTime.UtcNow.Ticks, 500000L, true, false, floatValues, textValues, null));
      }

      return new EventWriterData(items);
    }

    private void btStart_Click(object sender, System.EventArgs e)
    {
      config = CreateConfig();

      // Each step stops at the first failure, so the timer is enabled only after both config and
      // writer are in place.
      if (!SetConfig(config, out var summary)) return;

      if (!CreateWriter(summary)) return;

      timer1.Enabled = true;
    }

    private void timer1_Tick(object sender, System.EventArgs e)
    {
      if (writer == null)
        return;

      writer.Write(CreateData());
    }

    private void btStop_Click(object sender, System.EventArgs e)
    {
      // Setting writer to null makes any later tick a no-op and makes a second call harmless,
      // which Dispose relies on.
      timer1.Enabled = false;

      if (writer != null)
      {
        writer.Dispose();
        writer = null;
      }
    }

    private void btnNote_Click(object sender, System.EventArgs e)
    {
      using (var f = new NoteConfigForm(ctrlServer.Reader))
      {
        f.ShowDialog();
      }
    }

    /// <summary>
    /// WinForms docks controls in reverse z-order, so adding ctrlEvent (Fill) first lets it take
    /// the space left by ctrlServer (Top) and panel1 (Bottom).
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      panel1 = new Panel();
      btnNote = new Button();
      btStop = new Button();
      btStart = new Button();
      button2 = new Button();
      button1 = new Button();
      timer1 = new Timer(components);
      ctrlEvent = new EventControl();
      ctrlServer = new ServerControl();
      panel1.SuspendLayout();
      SuspendLayout();
      //
      // panel1
      //
      panel1.Controls.Add(btnNote);
      panel1.Controls.Add(btStop);
      panel1.Controls.Add(btStart);
      panel1.Controls.Add(button2);
      panel1.Controls.Add(button1);
      panel1.Dock = DockStyle.Bottom;
      panel1.Location = new Point(0, 618);
      panel1.Name = "panel1";
      panel1.Size = new Size(800, 61);
      panel1.TabIndex = 2;
      //
      // btnNote
      //
      btnNote.Location = new Point(389, 15);
      btnNote.Name = "btnNote";
      btnNote.Size = new Size(240, 23);
      btnNote.TabIndex = 4;
      btnNote.Text = "Open note config";
      btnNote.UseVisualStyleBackColor = true;
      btnNote.Click += btnNote_Click;
      //
      // btStop
      //
      btStop.Location = new Point(255, 15);
      btStop.Name = "btStop";
      btStop.Size = new Size(75, 23);
      btStop.TabIndex = 3;
      btStop.Text = "Stop";
      btStop.UseVisualStyleBackColor = true;
      btStop.Click += btStop_Click;
      //
      // btStart
      //
      btStart.Location = new Point(174, 15);
      btStart.Name = "btStart";
      btStart.Size = new Size(75, 23);
      btStart.TabIndex = 2;
      btStart.Text = "Start writing";
      btStart.UseVisualStyleBackColor = true;
      btStart.Click += btStart_Click;
      //
      // button2
      //
      button2.Location = new Point(93, 15);
      button2.Name = "button2";
      button2.Size = new Size(75, 23);
      button2.TabIndex = 1;
      button2.Text = "Save config";
      button2.UseVisualStyleBackColor = true;
      button2.Click += button2_Click;
      //
      // button1
      //
      button1.Location = new Point(12, 15);
      button1.Name = "button1";
      button1.Size = new Size(75, 23);
      button1.TabIndex = 0;
      button1.Text = "Load config";
      button1.UseVisualStyleBackColor = true;
      button1.Click += button1_Click;
      //
      // timer1
      //
      timer1.Interval = 1000;
      timer1.Tick += timer1_Tick;
      //
      // ctrlEvent
      //
      ctrlEvent.AllowDrop = true;
      ctrlEvent.ConfigProvider = null;
      ctrlEvent.ServerName = "";
      ctrlEvent.StoreName = "";
      ctrlEvent.Dock = DockStyle.Fill;
      ctrlEvent.EventTrigger = null;
      ctrlEvent.NoteProvider = null;
      ctrlEvent.Location = new Point(0, 151);
      ctrlEvent.MinimumSize = new Size(600, 300);
      ctrlEvent.Name = "ctrlEvent";
      ctrlEvent.ReadOnlyMode = true;
      ctrlEvent.Size = new Size(800, 467);
      ctrlEvent.TabIndex = 1;
      //
      // ctrlServer
      //
      ctrlServer.ShowStoreSelection = true;
      ctrlServer.ShowAdvancedSettings = false;
      ctrlServer.ShowConnectButton = true;
      ctrlServer.Dock = DockStyle.Top;
      ctrlServer.Location = new Point(0, 0);
      ctrlServer.Name = "ctrlServer";
      ctrlServer.Size = new Size(800, 151);
      ctrlServer.TabIndex = 0;
      //
      // FormTest
      //
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(800, 679);
      Controls.Add(ctrlEvent);
      Controls.Add(ctrlServer);
      Controls.Add(panel1);
      Name = "FormTest";
      Text = "FormTest";
      panel1.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
