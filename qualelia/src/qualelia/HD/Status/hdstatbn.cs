/*
 * Picks which of two key strings an hdcfci-derived control passes to hdstatcw.hdstatc, switching
 * on the flag carried by each hdcfa event, and defines two EventArgs types that carry a store
 * record and a backup record.
 */
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
	class hdstatbn : hdcfci
	{
		public hdstatbn(string name, int index, string text = null, bool option = false, HdUserLoginInfo loginInfo = null) : base(name, index, text, option, loginInfo)
		{
			hdcfa += OnModeChanged;
			// The handler is attached first, so later events re-pick the key; until one arrives,
			// the false (config) key applies.
			UpdateHelpTopic(false);
		}

		private void OnModeChanged(object sender, hdcfcd.hdcfb1 e)
		{
			UpdateHelpTopic(e.hdcfb);
		}

		private void UpdateHelpTopic(bool time)
		{
			if (time)
				hdstatcw.hdstatc(this, @"HdSv_HDManager_HD_store_time_period");
			else
				hdstatcw.hdstatc(this, @"HdSv_HDManager_HD_store_config");
		}
	}

	class hdstatbo : System.EventArgs
	{
		readonly HdStoreInfo store;
		
		public HdStoreInfo hdstatb => store;

		public hdstatbo(HdStoreInfo storeInfo)
		{
			store = storeInfo;
		}
	}

	class hdstatbp : System.EventArgs
	{
		readonly BackupInfo backup;

		public BackupInfo hdstatb => backup;

		public hdstatbp(BackupInfo backupInfo) => backup = backupInfo;
	}
}
