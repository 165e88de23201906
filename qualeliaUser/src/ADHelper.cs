/*
 * Static helpers for reaching Active Directory and for encoding user names as text.
 * IsLoggedIntoDomain decides whether InitializeCurrentWindowsUser looks up the signed-in user's
 * domain, account name and SID; these are computed once and kept in static fields for
 * GetCurrentWindowsUser. The name helpers share one format: domain, backslash and user name, then
 * a tab and a SID. EncodeName builds it, and DecodeName, SplitADName and
 * GetDisplayNameFromEncodedName take it apart.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Text;

namespace qualelia.User
{
	public class ADHelper
	{
		/// <summary>
		/// Reads dnsHostName from the configured domain's root DSE with the configured credentials;
		/// it returns null if the attribute is absent or anything throws.
		/// </summary>
		public static string GetDomainController(IADConnectionConfig config)
		{
			try
			{
				string result;
				using (DirectoryEntry directoryEntry = new DirectoryEntry(ADHelper.RootDsePath("LDAP://" + config.Domain + "/"), config.User, config.Password, AuthenticationTypes.Secure))
				{
					result = ((directoryEntry.Properties["dnsHostName"].Value != null) ? directoryEntry.Properties["dnsHostName"].Value.ToString() : null);
				}
				return result;
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// The root DSE of the directory at "LDAP://server/": Mono's DirectoryEntry reads it at that
		/// path and takes "RootDSE" for a DN.
		/// </summary>
		public static string RootDsePath(string serverPath)
		{
			return Type.GetType("Mono.Runtime") != null ? serverPath : serverPath + "RootDSE";
		}

		public static bool IsLoggedIntoDomain()
		{
			try
			{
				// A local account reports the machine name as its domain, so equal names (ignoring
				// case) mean no domain logon; an exception also yields false.
				return !Environment.UserDomainName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
			}
			return false;
		}

		public static string EncodeCurrentWindowsUserName()
		{
			string domain;
			string userName;
			string sid;
			if (ADHelper.GetCurrentWindowsUser(out domain, out userName, out sid))
			{
				return ADHelper.EncodeName(domain, userName, sid);
			}
			return null;
		}

		public static bool GetCurrentWindowsUser(out string domain, out string userName, out string sid)
		{
			// The lookup runs once per process, and later calls reuse the static fields even when
			// it found nothing.
			if (!ADHelper.bCurrentWindowsUserInitialized)
			{
				ADHelper.InitializeCurrentWindowsUser();
			}
			domain = ADHelper.currentWindowsUserDomain;
			userName = ADHelper.currentWindowsUserName;
			sid = ADHelper.currentWindowsUserSid;
			// Success depends only on the SID being non-empty.
			return !string.IsNullOrEmpty(sid);
		}

		private static void InitializeCurrentWindowsUser()
		{
			// The flag is set before the lookup, so a failed or non-domain lookup is not repeated
			// and leaves the SID null.
			ADHelper.bCurrentWindowsUserInitialized = true;
			ADHelper.currentWindowsUserDomain = null;
			ADHelper.currentWindowsUserName = null;
			ADHelper.currentWindowsUserSid = null;
			if (!ADHelper.IsLoggedIntoDomain())
			{
				return;
			}
			try
			{
				UserPrincipal current = UserPrincipal.Current;
				// A machine context means a local account and is treated like no domain logon.
				if (current.ContextType == ContextType.Machine)
				{
					return;
				}
				ADHelper.currentWindowsUserDomain = ADHelper.ParseDomainFromDistinguishedName(current.DistinguishedName);
				ADHelper.currentWindowsUserName = current.SamAccountName;
				ADHelper.currentWindowsUserSid = current.Sid.ToString();
			}
			catch (Exception)
			{
			}
		}

		public static string CreateADName(string domain, string userName)
		{
			return domain + "\\" + userName;
		}

		/// <summary>
		/// Splits at the first backslash: AD\bob gives AD and bob, and AD\ gives AD and an empty
		/// name. A missing or leading backslash returns false with both outputs null.
		/// </summary>
		public static bool SplitADName(string fullName, out string domain, out string userName)
		{
			domain = null;
			userName = null;
			if (string.IsNullOrEmpty(fullName))
			{
				return false;
			}
			int separatorIndex = fullName.IndexOf('\\');
			if (separatorIndex <= 0)
			{
				return false;
			}
			domain = fullName.Substring(0, separatorIndex);
			userName = ((separatorIndex < fullName.Length - 1) ? fullName.Substring(separatorIndex + 1) : "");
			return true;
		}

		/// <summary>
		/// A name with a backslash gets a trailing tab, so DecodeName sees two parts and returns it
		/// with an empty SID; null becomes the empty string.
		/// </summary>
		public static string EncodeName(string userName)
		{
			string result;
			if (userName == null)
			{
				result = "";
			}
			else if (userName.Contains("\\"))
			{
				result = userName + "\t";
			}
			else
			{
				result = userName;
			}
			return result;
		}

		public static string EncodeName(string domain, string name, string sid)
		{
			return domain + "\\" + name + "\t" + sid;
		}

		/// <summary>
		/// Needs at least one tab and a valid domain\name first part; the SID is the text between
		/// the first and second tab, and anything after is ignored.
		/// </summary>
		public static bool DecodeName(string fullName, out string domain, out string name, out string sid)
		{
			domain = null;
			name = null;
			sid = null;
			if (string.IsNullOrEmpty(fullName))
			{
				return false;
			}
			string[] array = fullName.Split(new char[]
			{
				'\t'
			});
			if (array.Length < 2)
			{
				return false;
			}
			if (!ADHelper.SplitADName(array[0], out domain, out name))
			{
				return false;
			}
			sid = array[1];
			return true;
		}

		public static string GetDisplayNameFromEncodedName(string fullName)
		{
			if (string.IsNullOrEmpty(fullName))
			{
				return "";
			}
			int tabIndex = fullName.IndexOf('\t');
			if (tabIndex < 0)
			{
				return fullName;
			}
			return fullName.Substring(0, tabIndex);
		}

		/// <summary>
		/// Joins the DC= values with dots and drops the trailing dot:
		/// CN=bob,OU=Staff,DC=ad,DC=local gives ad.local, and a path without DC= parts gives the
		/// empty string.
		/// </summary>
		public static string ParseDomainFromDistinguishedName(string adsPath)
		{
			if (string.IsNullOrWhiteSpace(adsPath))
			{
				return string.Empty;
			}
			string[] array = adsPath.Split(new char[]
			{
				','
			}, StringSplitOptions.RemoveEmptyEntries);
			if (array.Length < 1)
			{
				return string.Empty;
			}
			StringBuilder stringBuilder = new StringBuilder();
			foreach (string text in array)
			{
				if (text.StartsWith("DC="))
				{
					stringBuilder.Append(text.Substring(3)).Append(".");
				}
			}
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Remove(stringBuilder.Length - 1, 1);
			}
			return stringBuilder.ToString();
		}

		private static bool bCurrentWindowsUserInitialized = false;

		private static string currentWindowsUserDomain;

		private static string currentWindowsUserName;

		private static string currentWindowsUserSid;
	}
}
