using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace qualelia.HD.Core
{
	/// <summary>
	/// Keeps stored passwords unreadable: AES with a key derived from a fixed phrase and a fresh IV
	/// per value, written as Base64 (IV first). Empty or null text stays empty.
	/// </summary>
	public static class ObfuscateHelper
	{
		private static readonly byte[] key;

		static ObfuscateHelper()
		{
			using (var derive = new Rfc2898DeriveBytes("qualelia.HD.Core.ObfuscateHelper", Encoding.UTF8.GetBytes("qualelia.HD"), 1000))
				key = derive.GetBytes(32);
		}

		public static string Obfuscate(string plain)
		{
			if (string.IsNullOrEmpty(plain))
				return string.Empty;
			using (var aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				using (var ms = new MemoryStream())
				{
					ms.Write(aes.IV, 0, aes.IV.Length);
					using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] data = Encoding.UTF8.GetBytes(plain);
						cs.Write(data, 0, data.Length);
					}
					return Convert.ToBase64String(ms.ToArray());
				}
			}
		}

		public static string Deobfuscate(string obfuscated)
		{
			if (string.IsNullOrEmpty(obfuscated))
				return string.Empty;
			byte[] data = Convert.FromBase64String(obfuscated);
			using (var aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(data, iv, iv.Length);
				aes.IV = iv;
				using (var ms = new MemoryStream(data, iv.Length, data.Length - iv.Length))
				using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (var reader = new StreamReader(cs, Encoding.UTF8))
					return reader.ReadToEnd();
			}
		}
	}
}
