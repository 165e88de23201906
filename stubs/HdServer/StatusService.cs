// Stand-in for the HD server's status service ("HdStatusService", IHdStatusContract): keeps the
// e-mail, SNMP, HD API and OPC UA settings (what is set is what is read back, and the clients are
// told), tests SMTP accounts and sends test e-mails for real (MailKit through part 011), and hands
// certificate commands to part 008's CertificateManager on the data folder's "certificates" store.
// SNMP values and the MIB file come from Snmp, the HD API server and its calls from ApiService.
// It runs no SNMP agent or OPC UA server: their state says so, and their client and log lists
// are empty.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using MailKit.Net.Smtp;
using MailKit.Security;
using qualelia.CertificateStore;
using qualelia.CertificateStore.Manager;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Common.Status.Utils;
using qualelia.Logging;
using qualelia.Mail;
using qualelia.Mail.Common;
using SnmpConfig = qualelia.HD.Common.Status.SnmpConfig;
using SnmpInfo = qualelia.HD.Common.Status.SnmpInfo;
using SnmpValue = qualelia.HD.Common.Status.SnmpValue;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;
using HdApiInfo = qualelia.HD.Common.Status.HdApiInfo;
using HdApiClientInfo = qualelia.HD.Common.Status.HdApiClientInfo;

namespace HdServer
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	internal class StatusService : SessionService<IHdStatusCallback>, IHdStatusContract
	{
		private static readonly Lazy<CertificateManager> certificates = new Lazy<CertificateManager>(() =>
		{
			CertificateStoreSerializer.Crypt = CertificateStoreCryptographer.Instance;
			var manager = new CertificateManager(System.IO.Path.Combine(State.DataDir, "certificates"));
			manager.Load();
			return manager;
		});
		private CancellationTokenSource smtpTest;

		public HdConnectionStatus GetConnectionStatus() => HdConnectionStatus.Online;

		/// <summary>
		/// Stores the item, logs the change and tells the clients.
		/// </summary>
		private static void Keep<T>(string name, T value, Action<T> set, Action<IHdStatusCallback> update)
		{
			lock (State.Lock)
			{
				set(value);
				State.Save(name, value);
			}
			State.Log(HdValidationType.Info, name + " settings changed");
			State.Send(update);
		}

		#region e-mail

		public bool SetEmailConfig(HdEmailConfig cfg)
		{
			Keep("Email", cfg, v => State.Email = v, c => c.UpdateEmail());
			return true;
		}

		public HdEmailConfig GetEmailConfig()
		{
			lock (State.Lock)
				return State.Email;
		}

		public HdEmailInfo GetEmailInfo()
		{
			lock (State.Lock)
			{
				var info = new HdEmailInfo { Enabled = State.Email.Enabled };
				foreach (var message in State.Email.MessageList)
				{
					var account = State.Email.GetAccountSettings(message.AccountID);
					info.messageInfo.Add(new HdMessageInfo { Subject = message.Subject, Trigger = message.Trigger, TriggerTag = message.Trigger, Account = account?.Name ?? "", To = message.ToField, Active = message.Enabled && account != null && account.Enabled });
				}
				return info;
			}
		}

		private static XmlElement Root(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		private static EmailAccountSettings Account(string xml)
		{
			var account = new EmailAccountSettings(string.Empty);
			account.LoadFromXml(Root(xml), new HdMailEncryptor());
			return account;
		}

		/// <summary>
		/// Sends the message once through the account, the log of the attempt going to the client.
		/// </summary>
		public bool SendTestEmail(string accountSettingsXml, string messageSettingsXml)
		{
			var account = Account(accountSettingsXml);
			var settings = new EmailMessageSettings();
			settings.LoadFromXml(Root(messageSettingsXml));
			var log = new TestLog(Callback);
			List<EmailFieldConfig> fields;
			lock (State.Lock)
				fields = State.Email.Fields.ToList();
			Task.Run(() =>
			{
				try
				{
					using (var message = new EmailMessage("Test", settings, account, fields, null))
					{
						var mailer = new Mailer(log);
						message.Enqueue(mailer, DateTime.Now, DateTime.UtcNow.Ticks);
						bool sent = mailer.SendPending(message, account, DateTime.Now);
						log.Finish(sent ? Level.Info : Level.Exception, sent ? "Test e-mail sent" : "Test e-mail not sent");
					}
				}
				catch (Exception ex)
				{
					log.Finish(Level.Exception, ex.Message);
				}
			});
			return true;
		}

		/// <summary>
		/// Connects to the account's SMTP server and logs in, each step reported to the client.
		/// </summary>
		public bool TestSmtpServerCredentials(string accountSettingsXml)
		{
			var account = Account(accountSettingsXml);
			var log = new TestLog(Callback);
			var cancel = smtpTest = new CancellationTokenSource();
			Task.Run(() =>
			{
				try
				{
					using (var client = new SmtpClient())
					{
						log.Log(this, false, "Connecting to " + account.SmtpServer + ":" + account.Port);
						client.Connect(account.SmtpServer, account.Port, SecureSocketOptions.Auto, cancel.Token);
						if (!string.IsNullOrEmpty(account.UserName))
						{
							log.Log(this, false, "Logging in as " + account.UserName);
							client.Authenticate(account.UserName, account.Password, cancel.Token);
						}
						client.Disconnect(true, cancel.Token);
					}
					log.Finish(Level.Info, "Account " + account.Name + " works");
				}
				catch (Exception ex)
				{
					log.Finish(Level.Exception, ex.Message);
				}
			});
			return true;
		}

		public bool CancelTestSmtpServerCredentials()
		{
			var cancel = smtpTest;
			cancel?.Cancel();
			return cancel != null;
		}

		private class Mailer : EmailManager
		{
			public Mailer(IXplorerLogger logger) : base(logger)
			{
			}

			/// <summary>
			/// A test e-mail has no trigger, so its placeholders stay as written.
			/// </summary>
			public override string TranslateEmailField(string field, EmailProperty property, long triggerTimestamp, object data) => field;
		}

		private class TestLog : IXplorerLogger
		{
			private readonly IHdStatusCallback callback;

			public TestLog(IHdStatusCallback callback)
			{
				this.callback = callback;
			}

			public void Log(object sender, bool important, string message) => Report(Level.Info, message, false);

			public void LogError(object sender, string message) => Report(Level.Exception, message, false);

			public void Finish(Level level, string message)
			{
				// The last line is a report of its own; the finished report only ends the test.
				Report(level, message, false);
				Report(level, message, true);
			}

			private void Report(Level level, string message, bool finished)
			{
				try
				{
					callback.TestEmailStatusReport(new HdEmailTestResult { Message = message, LogLevel = level, Finished = finished });
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion

		#region SNMP

		public bool SetSnmpConfig(SnmpConfig cfg)
		{
			Keep("Snmp", cfg, v => State.Snmp = v, c => c.UpdateSnmp());
			return true;
		}

		public SnmpConfig GetSnmpConfig()
		{
			lock (State.Lock)
				return State.Snmp;
		}

		public SnmpInfo GetSnmpInfo()
		{
			lock (State.Lock)
				return new SnmpInfo { Port = State.Snmp.Port.ToString(), Enabled = State.Snmp.Enabled, Error = State.Snmp.Enabled ? "The HD server stand-in runs no SNMP agent" : "", EngineID = new byte[0], Clients = new List<qualelia.HD.Common.Status.SnmpClientInfo>() };
		}

		public SnmpValue GetSnmpValue(string oid) => Snmp.Value(oid);

		public void ClearSnmpClients()
		{
		}

		public KeyValuePair<List<string>, string> CreateMibFiles() => new KeyValuePair<List<string>, string>(new List<string> { Snmp.WriteMib() }, "");

		#endregion

		#region HD API

		public bool SetApiConfig(HdApiConfig cfg, HdUser user)
		{
			Keep("HdApi", cfg, v => State.Api = v, c => c.UpdateApi());
			ApiService.Apply();
			return true;
		}

		public HdApiConfig GetApiConfig()
		{
			lock (State.Lock)
				return State.Api;
		}

		public HdApiInfo GetApiInfo() => ApiService.Info();

		public List<HdApiClientInfo> GetApiCallHistory(string ip) => ApiService.History(ip);

		public string GetApiKey(HdUser user)
		{
			lock (State.Lock)
				return State.Api.ApiKeys.FirstOrDefault(k => k.UserName == user?.UserName)?.Key;
		}

		#endregion

		#region OPC UA

		public OpcGeneralInfo GetOpcGeneralInfo(HdUser user)
		{
			lock (State.Lock)
				return new OpcGeneralInfo { Status = State.Opc.Enabled ? OpcServerState.NotInitialized : OpcServerState.Disabled, Message = State.Opc.Enabled ? "The HD server stand-in runs no OPC UA server" : "", EndPoints = State.Opc.Endpoints.ToList() };
		}

		public OpcLogInfo GetOpcLogInfo(HdUser user, long startServerLogStamp, long startRequestLogStamp) => new OpcLogInfo();

		private static OpcNode Folder(string id, IEnumerable<HdStoreInfo> stores)
		{
			var folder = new OpcNode(id, id);
			foreach (var store in stores)
				folder.Add(new OpcNode(store.Name, store.Name, "", OpcNodeType.TimeStorage));
			return folder;
		}

		public OpcNode GetOpcMainStoragesFolder(HdUser user) => Folder(OpcConstants.OpcMainStoragesRootId, State.StoreInfos(true, false));

		public OpcNode GetOpcMountedStoragesFolder(HdUser user) => Folder(OpcConstants.OpcMountedStoragesRootId, State.StoreInfos(false, true));

		/// <summary>
		/// The status properties the server publishes, one node per property name.
		/// </summary>
		public OpcNode GetOpcPropertiesFolder()
		{
			var folder = new OpcNode(PropsNames.Info, PropsNames.Info);
			foreach (var field in typeof(PropsNames).GetFields())
				folder.Add(new OpcNode((string)field.GetValue(null), (string)field.GetValue(null), "", OpcNodeType.String));
			return folder;
		}

		public OpcNode GetOpcUaPropertiesFolderSchema() => GetOpcPropertiesFolder();

		public OpcConfig GetOpcConfig(HdUser user)
		{
			lock (State.Lock)
				return State.Opc;
		}

		public List<OpcProperty> GetAvailableOpcPreferences()
		{
			lock (State.Lock)
				return State.Opc.IntegerPreferences.Select(p => new OpcProperty(p.Key, p.Value)).ToList();
		}

		public List<ServerInterface> GetServerInterfaces()
		{
			return NetworkInterface.GetAllNetworkInterfaces().Select(n => new ServerInterface
			{
				InterfaceName = n.Name,
				IpAddresses = n.GetIPProperties().UnicastAddresses.Select(a => a.Address.ToString()).ToList(),
			}).ToList();
		}

		/// <summary>
		/// Keeps the config if it passes OpcConfig.Validate; returns the error text, else empty.
		/// </summary>
		public string SetOpcConfig(OpcConfig cfg, HdUser user)
		{
			try
			{
				cfg.Validate();
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
			Keep("OpcUa", cfg, v => State.Opc = v, c => c.UpdateOpcGeneral());
			return "";
		}

		public void TerminateOpcSubscription(HdUser user, uint subscriptionId)
		{
		}

		public void TerminateOpcSession(HdUser user, string sessionId)
		{
		}

		#endregion

		#region certificates

		public CertificateManagerFeature[] GetSupportedCertMgrFeatures()
		{
			return ((CertificateManagerFeature[])Enum.GetValues(typeof(CertificateManagerFeature))).Where(f => f != CertificateManagerFeature.None).Distinct().ToArray();
		}

		/// <summary>
		/// Runs the command on the certificate store; the clients are told when it changed it.
		/// </summary>
		public string DoCommand(string args)
		{
			var manager = certificates.Value;
			string result;
			DateTime changed;
			lock (manager)
			{
				changed = manager.LastChangeTime;
				result = manager.DoCommand(args);
				changed = changed == manager.LastChangeTime ? DateTime.MinValue : manager.LastChangeTime;
			}
			if (changed != DateTime.MinValue)
			{
				State.Log(HdValidationType.Info, "Certificates changed");
				State.Send<IHdCertificateCallback>(c => c.UpdateCertificates());
			}
			return result;
		}

		/// <summary>
		/// The parts of the server that use a certificate, by display name, to the thumbprint
		/// their settings name (empty: none chosen).
		/// </summary>
		public Dictionary<string, string> GetCertificatesUsageParts()
		{
			lock (State.Lock)
				return new Dictionary<string, string> { { "HD API", State.Api.Certificate ?? "" }, { "OPC UA", State.Opc.Certificate ?? "" } };
		}

		public List<CertificateKeyUsage> GetCertificateKeyUsages(string thumbprint)
		{
			var manager = certificates.Value;
			lock (manager)
				return manager.GetCertificates().FirstOrDefault(c => c.Thumbprint == thumbprint)?.GetKeyUsage() ?? new List<CertificateKeyUsage>();
		}

		#endregion
	}
}
