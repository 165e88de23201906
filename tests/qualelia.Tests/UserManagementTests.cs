/*
 * Tests connect to a ServerStandIn as admin, change users, rights or directory settings through
 * the Users tab provider, then reconnect to check that the server kept the changes. Each test runs
 * in the same order: bind a provider to the connection with hdcfa2, start editing, make the
 * change, dispose the connection, open a new one and read the result back. The helpers Editing and
 * Added do the setup and unwrap the user that was added.
 */
using System.IO;
using System.Linq;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using Xunit;
using static qualelia.HD.Common.PdaClientUser;

namespace qualelia.Tests
{
	/// <summary>
	/// The Users tab's provider (hdcfbn) on the user connection the program makes, against the stand-in.
	/// Its rights pane is a control, so the tests run with the other forms tests.
	/// </summary>
	[Collection("forms")]
	public class UserManagementTests
	{
		/// <summary>
		/// Binds a new provider to the connection with hdcfa2 before StartEditing(null), and fails
		/// the test at once if editing is refused.
		/// </summary>
		private static hdcfbn Editing(hdcfck reader)
		{
			var provider = new hdcfbn();
			provider.hdcfa2(reader);
			Assert.True(provider.StartEditing(null));
			return provider;
		}

		/// <summary>
		/// AddUser's result is cast to hdcfbn.hdcfa1 and its hdcfa field is read to get the
		/// PdaClientUser whose rights the tests set; the cast throws if another type comes back.
		/// </summary>
		private static PdaClientUser Added(hdcfbn provider, string name, string password)
		{
			return ((hdcfbn.hdcfa1)provider.AddUser(name, password)).hdcfa;
		}

		/// <summary>
		/// The Users tab's rights pane, double-clicked on a right as a user does.
		/// </summary>
		private sealed class RightsPane : hdcfbk
		{
			public RightsPane(hdcfbn owner) : base(owner) { }

			/// <summary>
			/// Finds the right by its Description in permissions; with no match, FindIndex gives
			/// -1, and that index is passed on unchanged.
			/// </summary>
			public void DoubleClick(string right)
			{
				HandleDoubleClickOnValue(permissions.FindIndex(p => p.Description == right));
			}
		}

		[Fact]
		public void AdminOfANewServerGivesAUserRightsThatHoldAtItsLogin()
		{
			using (var server = new ServerStandIn())
			{
				using (var reader = server.ConnectUser("admin", "", out _))
				{
					var alice = Added(Editing(reader), "alice", "pw");
					alice.ServerRights = ServerFlags.View | ServerFlags.SystemStatus;
					// ModStore is given the range AllStores so that the check against store
					// "Default" passes, while Write, left unset, fails there.
					alice.StoreRights[(int)StoreFlags.ModStore].StoreRange = HdStoreRight.StoreRightRange.AllStores;
					// Rights set on the user object reach the server only through EditUser.
					reader.UserManager.EditUser(alice);
				}
				// The out result must be ConnectionRefused for a wrong password; the returned
				// connection is disposed either way.
				using (server.ConnectUser("alice", "wrong", out var refused))
					Assert.Equal(HdConnectResult.ConnectionRefused, refused);
				using (var reader = server.ConnectUser("alice", "pw", out _))
				{
					var alice = (PdaClientUser)reader.UserManager.GetCurrentUser();
					Assert.True(alice.HasRight(ServerFlags.View | ServerFlags.SystemStatus));
					Assert.False(alice.HasRight(ServerFlags.Backup));
					Assert.True(alice.HasRight(StoreFlags.ModStore, "Default"));
					Assert.False(alice.HasRight(StoreFlags.Write, "Default"));
				}
			}
		}

		[Fact]
		public void UsersFileOfOneServerBringsItsUsersAndRightsToAnotherWithoutPasswords()
		{
			string file = Path.GetTempFileName();
			using (var first = new ServerStandIn())
			using (var reader = first.ConnectUser("admin", "", out _))
			{
				var provider = Editing(reader);
				var bob = Added(provider, "bob", "s3cret-pw");
				bob.ServerRights = ServerFlags.Backup;
				reader.UserManager.EditUser(bob);
				provider.SaveUsersToFile(null, file);
			}
			// The saved file must not contain the password text.
			Assert.DoesNotContain("s3cret-pw", File.ReadAllText(file));
			// A second, separate server means bob can only come from the file.
			using (var second = new ServerStandIn())
			using (var reader = second.ConnectUser("admin", "", out _))
			{
				var provider = Editing(reader);
				provider.LoadUsersFromFile(null, file);
				// Single throws if loading produced no user named bob or more than one.
				var bob = provider.GetUsers().Cast<hdcfbn.hdcfa1>().Single(u => u.Name == "bob").hdcfa;
				Assert.True(bob.HasRight(ServerFlags.Backup));
				Assert.False(bob.HasRight(ServerFlags.View));
			}
			File.Delete(file);
		}

		[Fact]
		public void DirectoryGroupGetsRightsInItsPaneThatTheServerKeeps()
		{
			using (var server = new ServerStandIn())
			{
				using (var reader = server.ConnectUser("admin", "", out _))
				{
					var provider = Editing(reader);
					// The final true marks the entry as a group, which the last test reads back
					// through IsGroup.
					var group = provider.AddADUser("example.org", "operators", "S-1-5-21-1-2-3-1102", true);
					using (var pane = new RightsPane(provider))
					{
						// The pane must be loaded and made writable before the double-clicks;
						// SaveDataSource writes the toggled View and Backup back, while
						// SystemStatus stays unclicked.
						pane.LoadDataSource(group);
						pane.SetReadOnly(false);
						pane.DoubleClick("View");
						pane.DoubleClick("Backup");
						pane.SaveDataSource();
					}
				}
				using (var reader = server.ConnectUser("admin", "", out _))
				{
					// Reading back needs only hdcfa2, without StartEditing.
					var provider = new hdcfbn();
					provider.hdcfa2(reader);
					var group = ((hdcfbn.hdcfa1)provider.GetADUsers().Single()).hdcfa;
					Assert.True(group.HasRight(ServerFlags.View | ServerFlags.Backup));
					Assert.False(group.HasRight(ServerFlags.SystemStatus));
				}
			}
		}

		[Fact]
		public void DirectorySettingsAndDirectoryUsersAreKeptByTheServer()
		{
			using (var server = new ServerStandIn())
			{
				using (var reader = server.ConnectUser("admin", "", out _))
				{
					var provider = Editing(reader);
					var config = provider.GetADConnectionConfig();
					config.UseConnectedDomain = false;
					config.Domain = "dc.example.org";
					config.User = "reader";
					config.Password = "s3cret";
					provider.SetADConnectionConfig(config);
					provider.AddADUser("example.org", "operators", "S-1-5-21-1-2-3-1102", true);
				}
				using (var reader = server.ConnectUser("admin", "", out _))
				{
					var provider = new hdcfbn();
					provider.hdcfa2(reader);
					var config = provider.GetADConnectionConfig();
					// The tuple comparison checks all four settings in one assertion.
					Assert.Equal(("dc.example.org", "reader", "s3cret", false), (config.Domain, config.User, config.Password, config.UseConnectedDomain));
					var group = provider.GetADUsers().Single();
					Assert.Equal(("example.org", "S-1-5-21-1-2-3-1102", true), (group.Domain, group.Sid, group.IsGroup));
				}
			}
		}
	}
}
