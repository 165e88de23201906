using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using Org.BouncyCastle.Asn1.X509;
using qualelia.CertificateStore;
using qualelia.CertificateStore.Forms;
using qualelia.CertificateStore.Manager;
using qualelia.User;
using qualelia.User.Forms;
using qualelia.User.Forms.Controls;
using Xunit;

namespace qualelia.Tests
{
	/// <summary>
	/// The user rights pane (004/014) and the certificate grid and generate form (005), opened under X.
	/// </summary>
	[Collection("forms")]
	public class FormsTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "certforms-" + Guid.NewGuid().ToString("N"));

		public FormsTests()
		{
			CertificateStoreSerializer.Crypt = new Base64Crypt();
		}

		public void Dispose()
		{
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		/// <summary>Runs the UI loop until the condition holds (at most 20 s).</summary>
		private static void Pump(Func<bool> done)
		{
			var end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		private sealed class AdUser : IADUser
		{
			public AdUser(string name) { Name = name; }
			public string Name { get; }
			public string Domain => "CORP";
			public string Sid => "S-" + Name;
			public bool IsGroup => false;
			public int Rights;
			public UserType GetUserType() => UserType.ADUser;
			public bool IsAdmin => false;
			public bool IsAnonymous => false;
			public bool HasUserAdministrationRight => false;
			public bool HasChangePasswordRight => false;
			public int CompareTo(IUser other) => string.CompareOrdinal(Name, other?.Name);
		}

		/// <summary>A provider whose directory puts every user into Groups (null: the lookup fails).</summary>
		private sealed class Provider : IUserProvider
		{
			public List<string> Groups;
			public event EventHandler ADConnectionChanged { add { } remove { } }
			public List<string> GetADGroupsForUser(IADUser user) => Groups;
			public string Name => "HD";
			public int ImageIndex => 0;
			public string ConnectedServer => "localhost";
			public string FileExtension => null;
			public bool IsConnected() => true;
			public bool IsADSupported() => true;
			public bool StartEditing(IWin32Window owner) => false;
			public void StopEditing() { }
			public IUser GetLoggedInUser() => null;
			public bool IsLoginAllowed(IWin32Window owner, IUser user) => false;
			public bool LoginUser(IWin32Window owner, string userName) => false;
			public IEnumerable<IUser> GetUsers() => null;
			public IEnumerable<IADUser> GetADUsers() => null;
			public IUser AddUser(string name, string password) => null;
			public IADUser AddADUser(string domain, string name, string sid, bool isGroup) => null;
			public void RemoveUser(IUser user) { }
			public void ChangeUserPassword(IUser user, string password) { }
			public void LoadUsersFromFile(IWin32Window owner, string fileName) { }
			public void SaveUsersToFile(IWin32Window owner, string fileName) { }
			public IADConnectionConfig GetADConnectionConfig() => null;
			public void SetADConnectionConfig(IADConnectionConfig config) { }
			public bool TestADConnection(IADConnectionConfig config, out string status) { status = null; return false; }
			public Control GetControl(string ctrlType) => null;
		}

		/// <summary>
		/// A rights pane as a server's user management derives it: a server right, and a store access
		/// level whose values from several groups combine to the smallest one that is not zero.
		/// </summary>
		private sealed class RightsPane : UserRightsControl
		{
			private static readonly Dictionary<string, int> groupRights = new Dictionary<string, int> { { "S-Readers", 0x1 | 0x2 }, { "S-Writers", 0x4 } };

			public RightsPane(IUserProvider provider) : base(provider) { }

			protected override void CreatePermissions()
			{
				var levels = new List<User.Forms.PermissionValue> { new User.Forms.PermissionValue(0, "None"), new User.Forms.PermissionValue(2, "Read"), new User.Forms.PermissionValue(4, "Write") };
				permissions = new List<Permission>
				{
					new Permission(PermissionScope.HdServer, 0x1, 0, "Configure server"),
					new PermissionWithList(PermissionScope.HdStore, 0x6, 0, levels, "Store access", combineMode: PermissionCombineMode.MinExcludingZero)
				};
			}

			protected override void LoadPermissions(IUser user)
			{
				foreach (var perm in permissions)
					perm.SetPermission(((AdUser)user).Rights);
			}

			protected override void CalculateFinalValue(List<string> groupSids)
			{
				foreach (var perm in permissions)
				{
					perm.ClearFinalPermission(null);
					foreach (var sid in groupSids)
						perm.UpdateFinalPermission(groupRights[sid], sid);
				}
				gridView.LayoutChanged();
			}

			public string Value(int row) => (string)gridView.GetRowCellValue(gridView.GetRowHandle(row), colValue);

			public string Final(int row) => (string)gridView.GetRowCellValue(gridView.GetRowHandle(row), colFinalValue);

			public string Sources(int row) => ((Permission)gridView.GetRow(gridView.GetRowHandle(row))).FinalValueSources;
		}

		private static RightsPane ShowRights(Form form, Provider provider, AdUser user)
		{
			var pane = new RightsPane(provider) { Dock = DockStyle.Fill };
			form.Controls.Add(pane);
			form.Show();
			pane.LoadDataSource(user);
			Pump(() => !pane.Final(0).StartsWith("Loading"));
			return pane;
		}

		[Fact]
		public void RightsPaneShowsUserRightsAndCombinesGroupRights()
		{
			using (var form = new Form())
			{
				var pane = ShowRights(form, new Provider { Groups = new List<string> { "S-Writers", "S-Readers" } }, new AdUser("anna") { Rights = 0x4 });
				Assert.Equal("Denied", pane.Value(0));
				Assert.Equal("Write", pane.Value(1));
				Assert.Equal("Granted", pane.Final(0));
				Assert.Equal("Read", pane.Final(1));
				Assert.Equal("S-Writers\r\nS-Readers", pane.Sources(1));
			}
		}

		[Fact]
		public void RightsPaneShowsUnknownWhenGroupsCannotBeRead()
		{
			using (var form = new Form())
			{
				var pane = ShowRights(form, new Provider { Groups = null }, new AdUser("bert"));
				Assert.Equal("unknown", pane.Final(0));
				Assert.Equal("unknown", pane.Final(1));
			}
		}

		private sealed class Base64Crypt : ICertificateStoreCryptographer
		{
			public string Encrypt(string plain) => plain == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
			public string Decrypt(string cypher) => cypher == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(cypher));
			public string EncryptWithTime(string plain) => Encrypt(plain);
			public string DecryptWithTime(string cypher, TimeSpan timeSpan) => Decrypt(cypher);
		}

		/// <summary>The client side of the certificate manager: commands go to it as JSON, as to the server.</summary>
		private sealed class ManagerProxy : ICertificateManagerProxy
		{
			public readonly CertificateManager Manager;
			public ManagerProxy(CertificateManager manager) { Manager = manager; }
			public bool IsAvailable => true;
			public string ApplicationName => "FormsTests";
			public string ManagerHostname => "localhost";
			public CertificateManagerFeature[] GetSupportedFeatures() => (CertificateManagerFeature[])Enum.GetValues(typeof(CertificateManagerFeature));

			public bool DoCommand(CertificateManagerCommandArgs cmdArgs, out string errorMsg, out object result)
			{
				var reply = Manager.DoCommand(cmdArgs.ToJson()).Deserialize<CertificateManagerCommandResult>();
				errorMsg = reply.ErrorMsg;
				result = reply.Result;
				return reply.IsSuccess;
			}

			public bool UploadFile(string path, out string errorMsg) { errorMsg = "no uploads here"; return false; }
			public bool DownloadFile(string extension, out string destPath, out string errorMsg) { destPath = null; errorMsg = "no downloads here"; return false; }
		}

		private sealed class Grid : CertificatesGrid, ICertificateControlsHost
		{
			public Grid(ICertificateManagerProxy proxy) { CertificateManagerProxy = proxy; }
			public ICertificateManagerProxy CertificateManagerProxy { get; }
			public bool IsReadOnly => false;
			public IWin32Window Instance => this;
			public ILogger Logger => null;
			public ContextMenuStrip PopupMenu => null;
			public ICertifiable CertificateInfoRoot => null;
			public List<int> UsageCategories => null;
			public void ManageCertificates() { }
			public void JumpToCertificateInfoNode(string displayName) { }
			public string LocalizeDisplayName(string id) => id;

			public List<string> Thumbprints => Enumerable.Range(0, gridViewCerts.DataRowCount).Select(i => ((Certificate)gridViewCerts.GetRow(gridViewCerts.GetRowHandle(i))).Thumbprint).ToList();
			public void ClickGenerate() => tsbGenerateCert.PerformClick();
		}

		private Grid ShowGrid(Form form, CertificateManager manager)
		{
			var grid = new Grid(new ManagerProxy(manager)) { Dock = DockStyle.Fill };
			grid.SetControlsHost(grid);
			form.Controls.Add(grid);
			form.Show();
			grid.LoadGrid();
			return grid;
		}

		[Fact]
		public void GridListsTheCertificatesOfItsManager()
		{
			var manager = new CertificateManager(dir);
			var args = new GenerateCertificateArgs { CertificateName = "listed", Password = CertificateStoreSerializer.Crypt.EncryptWithTime("pw"), KeySize = 1024, Lifetime = 12, Algorithm = HashAlgorithm.SHA256 };
			Assert.True(manager.DoCommand(new CertificateManagerCommandArgs(CertificateManagerCommand.GenerateCertificate, args), out _, out var cert));
			using (var form = new Form())
				Assert.Equal(new[] { ((Certificate)cert).Thumbprint }, ShowGrid(form, manager).Thumbprints);
		}

		/// <summary>
		/// Answers each modal dialog that opens while click runs: the n-th dialog (the newest one
		/// shown) goes to the n-th answer. Mono fires no timer again while its tick runs, so each
		/// answer waits on a timer of its own.
		/// </summary>
		private static void AnswerDialogs(Action click, params Action<Form>[] answers)
		{
			int next = 0;
			var answered = new HashSet<Form>();
			var timers = new List<Timer>();
			void Arm()
			{
				var timer = new Timer { Interval = 100 };
				timers.Add(timer);
				timer.Tick += (s, e) =>
				{
					var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
					if (dialog == null)
						return;
					timer.Stop();
					answered.Add(dialog);
					var answer = answers[next++];
					if (next < answers.Length)
						Arm();
					answer(dialog);
				};
				timer.Start();
			}
			Arm();
			click();
			timers.ForEach(t => t.Dispose());
			Assert.Equal(answers.Length, next);
		}

		private static void Type(Form form, string name, string text) => form.Controls.Find(name, true)[0].Text = text;

		private static void TypeTwice(Form dialog, string password, string confirmation)
		{
			var boxes = dialog.Controls[0].Controls.OfType<TextBox>().ToArray();
			boxes[0].Text = password;
			boxes[1].Text = confirmation;
			dialog.AcceptButton.PerformClick();
		}

		[Fact]
		public void GenerateFormHandsItsParametersOnOnceThePasswordIsGiven()
		{
			var manager = new CertificateManager(dir);
			using (var form = new Form())
			{
				var grid = ShowGrid(form, manager);
				AnswerDialogs(grid.ClickGenerate,
					generate =>
					{
						Type(generate, "tbCertName", "made");
						Type(generate, "tbDNOrg", "Org");
						Type(generate, "tbAppUri", "urn:made");
						generate.AcceptButton.PerformClick();
					},
					// OK without a password is refused with a message, then the password dialog opens:
					// a confirmation that differs is refused with a message, a matching one is taken.
					emptyPassword => emptyPassword.Close(),
					password =>
					{
						TypeTwice(password, "pw1", "pw2");
						TypeTwice(password, "pw", "pw");
					},
					mismatch => mismatch.Close());
				var cert = manager.GetCertificates().Single();
				Assert.Equal(new[] { cert.Thumbprint }, grid.Thumbprints);
				Assert.Equal("made", Certificate.GetCertificateAttribute(cert.Cert.SubjectDN, X509Name.CN));
				Assert.Equal("Org", Certificate.GetCertificateAttribute(cert.Cert.SubjectDN, X509Name.O));
				Assert.Equal("urn:made", cert.ApplicationUri);
				Assert.True(cert.HasPrivateKey);
			}
		}
	}
}
