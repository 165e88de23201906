/*
 * Converts objects to and from JSON with shared options and routes the text through an
 * ICertificateStoreCryptographer. Until Crypt is set, the default NullCryptographer throws on
 * every operation, so the overloads without a crypto argument fail.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace qualelia.CertificateStore
{
	public static class CertificateStoreSerializer
	{
		private static ICertificateStoreCryptographer _crypt = NullCryptographer.Instance;
		public static ICertificateStoreCryptographer Crypt { get { return _crypt; }
			// Assigning null restores the throwing default, so Crypt itself is never null.
			set { _crypt = value ?? NullCryptographer.Instance;  }
		}

		public static string ToJson<T>(this T obj, ICertificateStoreCryptographer crypto)
		{
			// A null crypto, or an Encrypt result of null, yields the plain JSON.
			return crypto?.Encrypt(JsonSerializer.Serialize(obj, settings)) ?? JsonSerializer.Serialize(obj, settings);
		}

		public static string ToJson<T>(this T obj)
		{
			return ToJson(obj, Crypt);
		}

		public static T Deserialize<T>(this string jsonContent)
		{
			return Deserialize<T>(jsonContent, Crypt);
		}

		public static T Deserialize<T>(this string jsonContent, ICertificateStoreCryptographer crypto)
		{ 
			// A null crypto treats the input as plain JSON.
			string decrypted = (crypto?.Decrypt(jsonContent) ?? jsonContent);
			return JsonSerializer.Deserialize<T>(decrypted, settings);
		}

		private sealed class NullCryptographer : ICertificateStoreCryptographer
		{
			private NullCryptographer() {}
			public string Encrypt(string plain)
			{
				throw new CertificateStoreException("No cryptographer is set. Set CertificateStoreSerializer.Crypt to a valid object of type ICertificateStoreCryptographer");
			}
			public string Decrypt(string cypher)
			{
				return Encrypt(null);
			}
			public string DecryptWithTime(string cypher, TimeSpan timeSpan)
			{
				return Encrypt(null);
			}
			public string EncryptWithTime(string plain)
			{
				return Encrypt(null);
			}

			internal static readonly NullCryptographer Instance = new NullCryptographer();
		}
		/// <summary>
		/// Omits null values when writing and includes public fields, which the model classes use
		/// instead of properties.
		/// </summary>
		private static readonly JsonSerializerOptions settings = new JsonSerializerOptions()
		{
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
			IncludeFields = true
		};
	}
}
