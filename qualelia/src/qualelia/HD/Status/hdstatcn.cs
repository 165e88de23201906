using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.HD.Status.Properties;
using qualelia.SqlDialect.Configuration;
using qualelia.User;
using qualelia.User.Forms;
using qualelia.Utilities;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
	public partial class hdstatcn : UserControl, hdcfdd, hdcfcm
    {
        private string _destinationStoreName;
        private readonly List<string> _storeNames = new List<string>();

        public hdstatcn()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Clean-up storage.
		/// </summary>
		public void hdstata()
		{
			storeConfigTree.hdcfb();
            _storeNames.Clear();
        }

		public void hdstatb(string storeInstanceName, string serverName, int port, HdUserLoginInfo loginInfo, bool newStore, bool migrationDestination, List<string> visibleChildStores = null)
		{
			using (var srv = new HdStoreClient(serverName, port, true, HdUserType.Info, loginInfo))
			{
				var id = new HdStoreId(serverName, port, string.Empty);
				// The connected store id is taken from the current server connection, not from the
				// server being added.
				var connectedStoreId = new HdStoreId(((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatd, ((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatc, string.Empty);

				var storeInfos = srv.GetStoreInfos;

				var types = srv.GetStoreTypes();
				var definedStoreConfigs = srv.GetStoreConfigs();

				var processConfig = srv.GetDbConfigs();

				// A null or empty list means every defined store config is shown.
				if (visibleChildStores != null && visibleChildStores.Any())
				{
					definedStoreConfigs = definedStoreConfigs.Where(a => visibleChildStores.Contains(a.Name)).ToArray();
				}

				// Only the migration destination is editable; the other stores are passed in as
				// read-only.
				storeConfigTree.hdcfd(storeInstanceName, id, connectedStoreId, storeInfos, types, definedStoreConfigs, processConfig, newStore, false, !migrationDestination, null);

				_storeNames.Add(storeInstanceName);

				// If several stores are added as destinations, the last one added is the one that
				// is validated.
				if (migrationDestination)
					_destinationStoreName = storeInstanceName;
			}
			RaiseLocalChanged();
		}

		/// <summary>
		/// Only checks configured nodes
		/// </summary>
		public HdStoreConfig[] hdstatc(string storeInstanceName)
		{
			return storeConfigTree.hdcff(storeInstanceName);
		}
		public List<HdStoreConfig> hdstatd(string storeInstanceName)
		{
			return storeConfigTree.hdcfh(storeInstanceName);
		}

		public SqlConfigurationCollection hdstate(string storeInstanceName)
		{
			return storeConfigTree.hdcfj(storeInstanceName);
		}

        #region IControlPropertyPageWizardPage Members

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
        public string hdcfd => Resources.hdstatnh;

        /// <summary>
        /// Gets a value indicating whether this instance has local recorders selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is local; otherwise, <c>false</c>.
        /// </value>
        public bool hdcfe => storeConfigTree.hdcfaa;

        /// <summary>
		/// Validates the migration configuration.  Will be called before the control is closed.
        /// </summary>
		[SuppressMessage("Microsoft.Critical.Exceptions", "CA1908:AvoidTypeNamesInParameters")]
        public bool hdcfp()
        {
            bool valid = false;
            using (var form = new hdcfdc(string.Format(Resources.hdstatct, ((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatd, ((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatc)))
            {
                // Validation runs through the dialog, which shows the messages; the result is read
                // only after the dialog closes.
                form.hdcfd(ValidateMigration);
                form.ShowDialog(this);
                valid = form.hdcfh();
            }
            if (!valid)
                return false;

            // Listeners hear about the change only once validation has succeeded.
            hdcfa?.Invoke();
            return true;
        }

        private void ValidateMigration(hdcfdc form)
        {
            // Destination settings are limited to configured nodes, while the source list gathers
            // every store config from all added stores.
            var destinationConfigs = storeConfigTree.hdcff(_destinationStoreName);

            var storeConfigs = new List<HdStoreConfig>();
            var sqlConfigurations = new SqlConfigurationCollection();

            foreach (var storeName in _storeNames)
            {
                storeConfigs.AddRange(storeConfigTree.hdcfh(storeName));
                foreach (var configuration in storeConfigTree.hdcfj(storeName).Configurations)
                {
                    sqlConfigurations.AddConfiguration(configuration);
                }
            }
			
			bool valid;
			using (var srv = new HdStoreClient(((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatd, ((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatc, false, null, null))
			{
				// The check is run on the connected server and blocks on Result until it returns.
				valid = srv.CheckStoreConfigs(destinationConfigs, storeConfigs.ToArray(), sqlConfigurations, form.hdcff).Result;
			}
			if (valid)
			{
				form.hdcfe(new HdValidationMessage(HdValidationType.Info, Resources.hdstatkw));
			}
			else
			{
				form.hdcfe(new HdValidationMessage(HdValidationType.Error, Resources.hdstatkv));
			}
        }

        public void hdcfq()
        {
        }

        /// <summary>
        /// This event is fired, whenever the <see cref="hdcfe"/> property changes.
        /// </summary>
        public event Action<bool> LocalChanged;

        private void RaiseLocalChanged()
        {
            LocalChanged?.Invoke(hdcfe);
        }

        private void storeConfigTree_NodeConfigurationModified(object sender, EventArgs e)
        {
            RaiseLocalChanged();
        }

        /// <summary>
        /// Occurs when RequestReducedHelp changed.
        /// </summary>
        public event EventHandler<hdcfcl> hdcfac;

        /// <summary>
        /// Indicates if this wizardpage is able to display a reduced help page in Autostart Guide.
        /// Id points to entry in configuration.chm help file or online help index
        /// </summary>
        public string hdcfab => "HdSv_StoreMigration_Destination";

        private void RaiseRequestReducedHelp()
        {
            hdcfac?.Invoke(this, new hdcfcl(hdcfab));
        }

        #endregion
    }
}
