using System;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
	public partial class hdstatco : UserControl, hdcfdd, hdcfcm
	{
		public hdstatco()
		{
			InitializeComponent();
			
			// Loads the defaults into the spin box; the setter throws if the value lies outside
			// the spin box range.
			hdstatg = new StoreMigrationOptions();
		}

	    public StoreMigrationOptions hdstatg
	    {
	        get
	        {
	            // Returns a fresh snapshot on each read, so changing the returned object does not
	            // affect the control.
	            return new StoreMigrationOptions()
	            {
	                MaxTransferAttempts = (int)udMaxTransferAttempts.Value,
	            };
	        }

	        set
	        {
	            udMaxTransferAttempts.Value = value.MaxTransferAttempts;
	        }
	    }

	    /// <summary>
	    /// Occurs, if something has been changed.
	    /// </summary>
	    public event Action hdcfa;

	    /// <summary>
	    /// The Control itself (useful for encapsulation)
	    /// </summary>
	    public Control hdcfb => this;

	    /// <summary>
	    /// Display name appropriate to the current locale.
	    /// </summary>
	    public string hdcfd => Resources.hdstatni;

	    public bool hdcfe => true;

	    /// <summary>
	    /// No checks are needed here; raising the change event lets the wizard pick up the current
	    /// value.
	    /// </summary>
	    public bool hdcfp()
	    {
	        hdcfa?.Invoke();
	        return true;
	    }

	    public void hdcfq()
	    {
	    }

	    /// <summary>
	    /// Occurs when RequestReducedHelp changed.
	    /// </summary>
	    public event EventHandler<hdcfcl> hdcfac;

	    /// <summary>
	    /// Indicates if this wizardpage is able to display a reduced help page in Autostart Guide.
	    /// Id points to entry in configuration.chm help file or online help index
	    /// </summary>
	    public string hdcfab => "HdSv_StoreMigration";

	    private void RaiseRequestReducedHelp()
	    {
	        hdcfac?.Invoke(this, new hdcfcl(hdcfab));
	    }
	}
}
