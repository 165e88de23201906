/*
 * Looks up Active Directory principals by SID or by credentials and returns either their own SID
 * plus group SIDs or their display name. Every query starts from GetRootEntry, which binds to the
 * joined domain or to the configured domain with the configured credentials. GetLdapRootPath reads
 * the root DSE to build that LDAP or global catalog path and caches it in a concurrent dictionary
 * shared by all calls on the instance. Searches match objectSid as escaped bytes. A miss is
 * signalled by an exception carrying the not-found resource text, which GetGroupsForUser matches
 * to fall back to AuthzGroups.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Principal;
using System.Text;

namespace qualelia.User
{
	public class ADConnection
	{
		/// <summary>
		/// The config is read again on every bind, so later property changes take effect, but root
		/// paths cached under the old values stay in the dictionary.
		/// </summary>
		public ADConnection(IADConnectionConfig config)
		{
			this.config = config;
			this.cachedRootPaths = new ConcurrentDictionary<string, string>();
		}

		public bool TestConnection(out string status)
		{
			bool result;
			try
			{
				// DirectoryEntry binds lazily; RefreshCache forces the bind so connection and
				// credential errors are raised inside this try.
				using (DirectoryEntry directoryEntry = this.GetRootEntry())
				{
					directoryEntry.RefreshCache();
					string text = directoryEntry.Properties["distinguishedName"].Value as string;
					// Example: a root DN of DC=ad,DC=local becomes ad.local for the status text.
					string arg = this.DistinguishedDomainNameToDisplayName(text);
					status = string.Format(Properties.Resources.TestADOk, arg);
					result = true;
				}
			}
			catch (Exception ex)
			{
				// In connected-domain mode the status carries neither a domain nor the exception
				// message.
				if (this.config.UseConnectedDomain)
				{
					status = Properties.Resources.TestADFailNoDomain;
				}
				else
				{
					status = string.Format(Properties.Resources.TestADFail, this.config.Domain, ex.Message);
				}
				result = false;
			}
			return result;
		}

		public List<string> GetGroupsForUser(string sid)
		{
			List<string> result;
			try
			{
				using (DirectoryEntry directoryEntry = this.GetRootEntry())
				{
					using (DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry))
					{
						SecurityIdentifier securityIdentifier = new SecurityIdentifier(sid);
						// The SID is matched as escaped binary bytes, and foreignSecurityPrincipal
						// objects are included as well as users.
						directorySearcher.Filter = string.Format("(&(|(objectClass=user)(objectClass=foreignSecurityPrincipal))(objectSid={0}))", this.SidToLdapQueryString(securityIdentifier));
						result = this.GetGroups(directorySearcher);
					}
				}
			}
			catch (Exception ex)
			{
				// The not-found error from GetGroups is recognised only by its message text. In
				// connected-domain mode the groups are then read through AuthzGroups, and if that
				// also throws, the original exception is rethrown.
				if (ex.Message == Properties.Resources.ErrUserNotFoundInDomain)
				{
					if (this.config.UseConnectedDomain)
					{
						try
						{
							return AuthzGroups.GetGroupSids(sid);
						}
						catch (Exception)
						{
						}
					}
				}
				throw;
			}
			return result;
		}

		/// <summary>
		/// The SID is resolved with the given credentials and domain, but the group lookup then
		/// runs against the configured root entry.
		/// </summary>
		public List<string> GetGroupsForUser(string domain, string userName, string password)
		{
			string sidFromUser = this.GetSidFromUser(domain, userName, password);
			return this.GetGroupsForUser(sidFromUser);
		}

		private string GetSidFromUser(string domain, string userName, string password)
		{
			string result = null;
			using (DirectoryEntry directoryEntry = new DirectoryEntry(this.GetLdapRootPath(domain, userName, password), userName, password, AuthenticationTypes.Secure))
			{
				using (DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry))
				{
					// A name containing @ is searched as a user principal name, anything else as
					// an account name, both after escaping.
					if (userName.Contains("@"))
					{
						directorySearcher.Filter = string.Format("(&(objectClass=user)(userPrincipalName={0}))", this.EscapeLdapFilterValue(userName));
					}
					else
					{
						directorySearcher.Filter = string.Format("(&(objectClass=user)(sAMAccountName={0}))", this.EscapeLdapFilterValue(userName));
					}
					directorySearcher.PropertiesToLoad.Add("objectSid");
					SearchResult searchResult = directorySearcher.FindOne();
					if (searchResult == null)
					{
						throw new Exception(Properties.Resources.ErrUserNotFoundInDomain);
					}
					result = new SecurityIdentifier((byte[])searchResult.GetDirectoryEntry().Properties["objectSid"].Value, 0).ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// Replaces backslash, asterisk, both parentheses and NUL with a backslash and two hex
		/// digits; example a*(b) becomes a\2a\28b\29, and all other characters pass unchanged.
		/// </summary>
		private string EscapeLdapFilterValue(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\':
						stringBuilder.Append("\\5c");
						break;
					case '*':
						stringBuilder.Append("\\2a");
						break;
					case '(':
						stringBuilder.Append("\\28");
						break;
					case ')':
						stringBuilder.Append("\\29");
						break;
					case '\0':
						stringBuilder.Append("\\00");
						break;
					default:
						stringBuilder.Append(c);
						break;
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Changes the caller's searcher: it adds properties, and for a foreign principal it
		/// replaces the filter and properties for a second search. The list starts with the
		/// principal's own SID, followed by group SIDs in the order returned, with no duplicate
		/// removal.
		/// </summary>
		private List<string> GetGroups(DirectorySearcher ds)
		{
			ds.PropertiesToLoad.Add("sAMAccountName");
			ds.PropertiesToLoad.Add("objectSid");
			ds.PropertiesToLoad.Add("objectClass");
			ds.PropertiesToLoad.Add("distinguishedName");
			SearchResult searchResult = ds.FindOne();
			if (searchResult == null)
			{
				// GetGroupsForUser compares against this exact resource text to decide on its
				// fallback.
				throw new Exception(Properties.Resources.ErrUserNotFoundInDomain);
			}
			List<string> list = new List<string>();
			DirectoryEntry directoryEntry = searchResult.GetDirectoryEntry();
			bool isForeignPrincipal = false;
			foreach (object objectClass in directoryEntry.Properties["objectClass"])
			{
				if ((string)objectClass == "foreignSecurityPrincipal")
				{
					isForeignPrincipal = true;
					break;
				}
			}
			// A foreign principal's groups come from a second search for groups containing its DN,
			// using the in-chain matching rule on member so nested membership counts, with
			// referrals followed.
			if (isForeignPrincipal)
			{
				string text = directoryEntry.Properties["distinguishedName"][0].ToString();
				ds.Filter = "(&(objectCategory=Group)(groupType:1.2.840.113556.1.4.803:=2147483648)(member:1.2.840.113556.1.4.1941:=" + text + "))";
				ds.ReferralChasing = ReferralChasingOption.All;
				ds.PropertiesToLoad.Clear();
				ds.PropertiesToLoad.Add("objectSid");
				using (SearchResultCollection searchResultCollection = ds.FindAll())
				{
					SecurityIdentifier userSid = new SecurityIdentifier((byte[])directoryEntry.Properties["objectSid"].Value, 0);
					list.Add(userSid.ToString());
					foreach (object groupObject in searchResultCollection)
					{
						SearchResult groupResult = (SearchResult)groupObject;
						SecurityIdentifier groupSid = new SecurityIdentifier((byte[])groupResult.Properties["objectSid"][0], 0);
						list.Add(groupSid.ToString());
					}
					return list;
				}
			}
			// tokenGroups is a constructed attribute that must be fetched by name before it can be
			// read.
			directoryEntry.RefreshCache(new string[]
			{
				"tokenGroups"
			});
			PropertyValueCollection propertyValueCollection = directoryEntry.Properties["tokenGroups"];
			SecurityIdentifier ownSid = new SecurityIdentifier((byte[])directoryEntry.Properties["objectSid"].Value, 0);
			list.Add(ownSid.ToString());
			for (int i = 0; i < propertyValueCollection.Count; i++)
			{
				SecurityIdentifier tokenGroupSid = new SecurityIdentifier((byte[])propertyValueCollection[i], 0);
				list.Add(tokenGroupSid.ToString());
			}
			return list;
		}

		/// <summary>
		/// Returns a new entry that the caller must dispose; in connected-domain mode it has an
		/// empty domain and no credentials, so the bind runs as the process identity.
		/// </summary>
		private DirectoryEntry GetRootEntry()
		{
			if (this.config.UseConnectedDomain)
			{
				return new DirectoryEntry(this.GetLdapRootPath("", null, null));
			}
			string text = this.config.Password;
			return new DirectoryEntry(this.GetLdapRootPath(this.config.Domain, this.config.User, text), this.config.User, text, AuthenticationTypes.Secure);
		}

		/// <summary>
		/// Keeps only components starting with DC= (case-sensitive) and joins their values with
		/// dots; CN and OU parts are dropped.
		/// </summary>
		private string DistinguishedDomainNameToDisplayName(string dn)
		{
			if (string.IsNullOrEmpty(dn))
			{
				return "";
			}
			StringBuilder stringBuilder = new StringBuilder();
			string[] array = dn.Split(new char[]
			{
				','
			});
			foreach (string text in array)
			{
				if (text.StartsWith("DC="))
				{
					if (stringBuilder.Length > 0)
					{
						stringBuilder.Append(".");
					}
					stringBuilder.Append(text.Substring(3));
				}
			}
			return stringBuilder.ToString();
		}

		private string GetLdapRootPath(string domain, string user, string pass)
		{
			string text = domain;
			if (user != null)
			{
				text = text + ",User=" + user;
			}
			if (pass != null)
			{
				// Only the password's hash code goes into the key, so the password text is not
				// stored in the dictionary.
				text = text + ",Pass=" + pass.GetHashCode().ToString();
			}
			string result;
			if (this.cachedRootPaths.TryGetValue(text, out result))
			{
				return result;
			}
			if (domain.Length > 0)
			{
				domain += "/";
			}
			try
			{
				string rootPath;
				using (DirectoryEntry directoryEntry = new DirectoryEntry(ADHelper.RootDsePath("LDAP://" + domain), user, pass, AuthenticationTypes.Secure))
				{
					// The global catalog path starts at the forest root naming context rather than
					// the domain's default naming context.
					if (this.config.UseGlobalCatalog)
					{
						rootPath = "GC://" + domain + directoryEntry.Properties["rootDomainNamingContext"].Value;
					}
					else
					{
						rootPath = "LDAP://" + domain + directoryEntry.Properties["defaultNamingContext"].Value;
					}
					// Only successful lookups are cached, so a failure is retried on the next
					// call.
					this.cachedRootPaths[text] = rootPath;
				}
				result = rootPath;
			}
			catch (System.Runtime.InteropServices.COMException ex) when (ex.ErrorCode == -2147016646 && domain.Length > 0 && !domain.EndsWith(".com/") && !domain.EndsWith(".local/"))
			{
				// Only for that COM error code, with a non-empty domain not ending in .com or
				// .local, is the message extended with a hint naming the domain without its slash;
				// other exceptions pass unchanged.
				throw new Exception(ex.Message + "\r\n" + string.Format(Properties.Resources.ErrFullyQualifiedDomain, domain.Substring(0, domain.Length - 1)));
			}
			return result;
		}

		/// <summary>
		/// Writes each byte of the binary SID as a backslash and two uppercase hex digits so a
		/// filter can match the binary attribute; example S-1-5-32-544 becomes
		/// \01\02\00\00\00\00\00\05\20\00\00\00\20\02\00\00.
		/// </summary>
		private string SidToLdapQueryString(SecurityIdentifier sid)
		{
			byte[] array = new byte[sid.BinaryLength];
			sid.GetBinaryForm(array, 0);
			StringBuilder stringBuilder = new StringBuilder();
			foreach (byte b in array)
			{
				stringBuilder.Append("\\");
				stringBuilder.Append(b.ToString("X2"));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Uses the same SID search as GetGroupsForUser but with no fallback; a missing or
		/// non-string displayName yields null.
		/// </summary>
		public string GetDisplayNameForUser(string sid)
		{
			string result;
			using (DirectoryEntry directoryEntry = this.GetRootEntry())
			{
				using (DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry))
				{
					SecurityIdentifier securityIdentifier = new SecurityIdentifier(sid);
					directorySearcher.Filter = string.Format("(&(|(objectClass=user)(objectClass=foreignSecurityPrincipal))(objectSid={0}))", this.SidToLdapQueryString(securityIdentifier));
					SearchResult searchResult = directorySearcher.FindOne();
					if (searchResult == null)
					{
						throw new Exception(Properties.Resources.ErrUserNotFoundInDomain);
					}
					result = (searchResult.GetDirectoryEntry().Properties["displayName"].Value as string);
				}
			}
			return result;
		}

		private IADConnectionConfig config;

		/// <summary>
		/// Calls from several threads can read and add entries concurrently; nothing in this class
		/// removes an entry.
		/// </summary>
		private ConcurrentDictionary<string, string> cachedRootPaths;
	}
}
