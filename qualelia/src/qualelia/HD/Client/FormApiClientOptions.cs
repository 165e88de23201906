/*
 * Shows a read-only grid of API client entries that refreshes itself every two seconds. Each timer
 * tick clears the list bound to the grid, refills it from the client call filtered by the current
 * address, and refreshes the view. SetAddressFilter changes the address and reloads at once. A
 * failed load is logged and leaves the list empty.
 */
using System.Windows.Forms;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using qualelia.Logging;
using qualelia.HD.Common;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using HdApiClientInfo = qualelia.HD.Common.Status.HdApiClientInfo;

namespace qualelia.HD.Client
{
	public partial class FormApiClientOptions : Form
	{
		private List<HdApiClientInfo> m_clients = null;
		private Timer m_timer;
		private string m_address;
		public FormApiClientOptions()
		{
			InitializeComponent();
			m_clients = new List<HdApiClientInfo>();
			m_timer = new Timer();
			m_timer.Interval = 2000;
			m_timer.Tick += Timer_Tick;
			// The grid is bound to this one list instance, so LoadClients changes it in place and
			// calls RefreshData instead of rebinding.
			gridClients.DataSource = m_clients;
			m_address = "";
			m_timer.Start();
		}
		private hdstatby m_client
		{
			get { return hdstatcf.hdstatag.hdstataj; }
		}

		private void LoadClients()
		{
			m_clients.Clear();
			try
			{
				m_clients.AddRange(m_client.hdstatp(m_address));
			}
			catch (Exception e)
			{
				qualeliaLogger.Log(String.Format("Error loading ApiCallHistory: {0}", e));
			}
			viewClients.RefreshData();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			LoadClients();
			viewClients.Invalidate();
		}
		internal void SetAddressFilter(string address)
		{
			m_address = address;
			LoadClients();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			m_timer.Tick -= Timer_Tick;
			m_timer = null;
			base.Dispose(disposing);
		}

	}
}
