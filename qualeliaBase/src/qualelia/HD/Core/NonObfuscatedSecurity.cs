using System;
using System.Text;

namespace qualelia.HD.Core
{
	/// <summary>
	/// Plain Base64 of UTF-8 text: hides a value from a casual look only. Null stays null, and text
	/// that is not Base64 decodes to null.
	/// </summary>
	public static class NonObfuscatedSecurity
	{
		public static string Base64Encode(string plain)
		{
			return plain == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
		}

		public static string Base64Decode(string encoded)
		{
			if (encoded == null)
				return null;
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}
}
