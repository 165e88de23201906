/*
 * A WinForms control that connects to a server through a selector, checks that the server can take
 * part in store migration, and offers its time stores for checking. A successful connection runs
 * OnServerConnected, which either loads the stores or shows an error image and message.
 * storesLoaded together with the checked stores decides readiness, which ReadyChanged reports.
 * hdcfp applies the same test before it raises hdcfa.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.Standard;
using qualelia.Utilities.Forms.DX.ServerSelection;
using hdstat;

namespace taldeVik;

public class hdstatcp : UserControl, hdcfdd, hdcfcm
{
    private bool storesLoaded;

    private static readonly Image errorImage = Images.Error(16);

    private System.ComponentModel.IContainer components;

    private hdcfbt serverSelector;

    private ControlStoreList storeList;

    private PictureBox imgError;

    private Label lblError;

    public event Action<bool> ReadyChanged;

    public event Action hdcfa;

    public event EventHandler<hdcfcl> hdcfac;

    public hdstatcp()
    {
        InitializeComponent();
        serverSelector.hdcff(new System.Collections.Generic.List<ReaderFeature>
        {
            ReaderFeature.StoreMigration
        }, null);
        // InitializeComponent sets hdcfaa to 0, so this later assignment of 9180 is the value that
        // stays in effect.
        serverSelector.hdcfaa = 9180;
        storeList.CheckedChanged += OnStoreListChanged;
        imgError.Image = errorImage;
        imgError.Visible = false;
        lblError.Text = string.Empty;
        lblError.Visible = false;
    }

    public void hdstata()
    {
        RaiseReadyChanged();
    }

    public hdcfck hdstatl => serverSelector.hdcfy;

    private void OnServerDisconnected(object sender, EventArgs e)
    {
        storeList.SetStores(null);
    }

    private void OnServerConnected(object sender, EventArgs e)
    {
        // This resets to false on every connection, so any failing branch below leaves the control
        // not ready; only a successful load sets it true.
        storesLoaded = false;
        System.Collections.Generic.List<HdStoreInfo> list = null;
        string text = string.Empty;
        if (hdstatl == null || !hdstatl.IsConnected())
        {
            text = ((hdstatl == null) ? Resources.hdstateh : hdstatl.ConnectionError);
        }
        else if (!hdstatl.Supports(new System.Collections.Generic.List<ReaderFeature> { ReaderFeature.StoreMigration }))
        {
            text = string.Format(Resources.hdstatkz, hdstatl.ServerHost);
        }
        else
        {
            HdUser currentUser = hdstatl.UserManager.GetCurrentUser();
            if (currentUser is PdaClientUser pdaClientUser && pdaClientUser.HasRight(PdaClientUser.ServerFlags.Administrator))
            {
                using hdstatm client = new hdstatm(hdstatl.ServerHost, hdstatl.ServerPort);
                ((hdstatn)client).hdstate();
                // If the server reports a non-empty ServerId equal to the one held by
                // hdstatcf.hdstatag.hdstatai, the hdstatkx message is shown instead of a store
                // list; an empty Guid never takes this branch.
                if (client.ServerId != Guid.Empty && client.ServerId == hdstatcf.hdstatag.hdstatai.ServerId)
                {
                    text = Resources.hdstatkx;
                }
                else if (((hdstatn)client).hdstatd())
                {
                    list = client.hdstatf(saveStores: true, loadBackup: false, restore: true);
                    // Only time stores that are not backups are kept. For example, if three time
                    // stores come back and one is a backup, two are listed.
                    list = list.Where((HdStoreInfo store) => store.Type == HdStoreType.Time && !store.IsBackup).ToList();
                    storesLoaded = true;
                }
                else
                {
                    text = Resources.hdstateh;
                }
            }
            else
            {
                // A null current user gives an empty name in the formatted message rather than an
                // exception.
                string arg = ((currentUser == null) ? string.Empty : currentUser.UserName);
                text = string.Format(Resources.hdstatky, arg, hdstatl.ServerHost);
            }
        }
        // On every failure path list is still null, so the old stores are cleared; storesLoaded
        // then chooses whether the list or the error image and label are shown.
        storeList.SetStores(list);
        storeList.Visible = storesLoaded;
        imgError.Visible = !storesLoaded;
        lblError.Text = text;
        lblError.Visible = !storesLoaded;
        RaiseReadyChanged();
    }

    public System.Collections.Generic.List<string> hdstatm => storeList.CheckedStores.Select((HdStoreInfo store) => store.Name).ToList();

    private void OnStoreListChanged(object sender, EventArgs e)
    {
        RaiseReadyChanged();
    }

    private void RaiseReadyChanged()
    {
        if (ReadyChanged != null)
        {
            // The value passed is hdcfe: stores were loaded and at least one is checked.
            ReadyChanged(hdcfe);
        }
    }

    public Control hdcfb => this;

    public string hdcfd => Resources.hdstatnj;

    public bool hdcfe => storesLoaded && storeList.CheckedStores.Any();

    public bool hdcfp()
    {
        // This repeats hdcfe's test, so hdcfa is never raised when loading failed or no store is
        // checked.
        if (!storesLoaded || !storeList.CheckedStores.Any())
        {
            return false;
        }
        if (hdcfa != null)
        {
            hdcfa();
        }
        return true;
    }

    public void hdcfq()
    {
    }

    public string hdcfab => "HdSv_StoreMigration";

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatcp));
        serverSelector = new hdcfbt();
        storeList = new ControlStoreList();
        imgError = new PictureBox();
        lblError = new Label();
        ((System.ComponentModel.ISupportInitialize)imgError).BeginInit();
        SuspendLayout();
        serverSelector.hdcfae = false;
        resources.ApplyResources(serverSelector, "serverSelector");
        serverSelector.hdcfaf = ConnectCaption.ConnectOpen;
        serverSelector.Name = "serverSelector";
        serverSelector.hdcfaa = 0;
        serverSelector.hdcfa += OnServerDisconnected;
        serverSelector.hdcfb += OnServerConnected;
        resources.ApplyResources(storeList, "storeList");
        storeList.MultiSelect = true;
        storeList.Name = "storeList";
        storeList.ColChecked = true;
        storeList.ColStoreDetails = false;
        resources.ApplyResources(imgError, "imgError");
        imgError.Name = "imgError";
        imgError.TabStop = false;
        resources.ApplyResources(lblError, "lblError");
        lblError.Name = "lblError";
        resources.ApplyResources(this, "$this");
        base.AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(lblError);
        Controls.Add(imgError);
        Controls.Add(storeList);
        Controls.Add(serverSelector);
        Name = "ControlStoreMigrationSelection";
        ((System.ComponentModel.ISupportInitialize)imgError).EndInit();
        ResumeLayout(false);
    }
}
