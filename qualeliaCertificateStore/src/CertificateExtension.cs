/*
 * Models four X.509 extensions (subject alternative names, key usage, extended key usage and basic
 * constraints) as JSON-serializable objects that can also produce BouncyCastle ASN.1 values. When
 * writing, the converter emits a common envelope of id and isCritical and then lets the subclass
 * add its own property. When reading, it chooses the subclass by comparing id with BouncyCastle
 * extension OIDs and passes the whole object to that subclass's Deserialize. Each subclass reads
 * and writes the same property name it declares, and GetASN1Value encodes only the extension
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace qualelia.CertificateStore
{
    /// <summary>
    /// Registered through the attribute on CertificateExtension, so every serialization of that
    /// base type goes through here, including the items of GenerateCertificateArgs.Extensions.
    /// </summary>
    internal class CertificateExtensionConverter : JsonConverter<CertificateExtension>
    {
        public override CertificateExtension Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // The whole object is parsed into a JsonDocument first because id must be known before
            // a subclass can be chosen; the using block disposes the document once Deserialize has
            // copied out what it needs.
            using (JsonDocument document = JsonDocument.ParseValue(ref reader))
            {
                JsonElement root = document.RootElement;
                if (!root.TryGetProperty("id", out JsonElement element))
                {
                    throw new JsonException("Missing command");
                }

                string id = element.GetString();
                CertificateExtension extension = null;
                // The subclass is picked by exact string comparison of the dotted OID in id
                // against the four supported extension OIDs.
                if (id == X509Extensions.SubjectAlternativeName.Id)
                {
                    extension = new CertificateExtension_SAN();
                }
                else if (id == X509Extensions.KeyUsage.Id)
                {
                    extension = new CertificateExtension_KeyUsage();
                }
                else if (id == X509Extensions.ExtendedKeyUsage.Id)
                {
                    extension = new CertificateExtension_ExtendedKeyUsage();
                }
                else if (id == X509Extensions.BasicConstraints.Id)
                {
                    extension = new CertificateExtension_BasicConstraint();
                }

                // Deserialize reads only the subclass's own property, so ID and IsCritical come
                // from that subclass's parameterless constructor and not from the JSON.
                extension.Deserialize(root, options);
                return extension;
            }
        }

        public override void Write(Utf8JsonWriter writer, CertificateExtension value, JsonSerializerOptions options)
        {
            // id and isCritical are written while the object is open, and the subclass then adds
            // its properties to the same object before it is closed.
            writer.WriteStartObject();
            writer.WriteString("id", value.ID);
            writer.WriteBoolean("isCritical", value.IsCritical);
            value.Serialize(writer, options);
            writer.WriteEndObject();
        }
    }

    [JsonConverter(typeof(CertificateExtensionConverter))]
    public abstract class CertificateExtension
    {
        [JsonPropertyName("id")]
        public string ID;

        [JsonPropertyName("isCritical")]
        public bool IsCritical;

        /// <summary>
        /// Returns only the extension value; the OID and the criticality stay in ID and IsCritical.
        /// </summary>
        public abstract IAsn1Convertible GetASN1Value();

        /// <summary>
        /// Called by the converter while the JSON object is open, so implementations write bare
        /// properties and never start or end the object.
        /// </summary>
        public abstract void Serialize(Utf8JsonWriter writer, JsonSerializerOptions options);

        /// <summary>
        /// Receives the whole extension object, not only the subclass property; each implementation
        /// throws when its property is missing.
        /// </summary>
        public abstract void Deserialize(JsonElement element, JsonSerializerOptions options);

        protected CertificateExtension(string id, bool bIsCritical)
        {
            ID = id;
            IsCritical = bIsCritical;
        }
    }


    public class CertificateExtension_SAN : CertificateExtension
    {
        [JsonPropertyName("sans")]
        public List<CertificateSAN> SANs;

        /// <summary>
        /// Subject alternative names are created non-critical, unlike the other three extensions in
        /// this file.
        /// </summary>
        public CertificateExtension_SAN() : this(new List<CertificateSAN>()) { }

        public CertificateExtension_SAN(List<CertificateSAN> sans): base(X509Extensions.SubjectAlternativeName.Id, false)
        {
            SANs = sans;
        }

        public override IAsn1Convertible GetASN1Value()
        {
            // Each entry becomes a GeneralName built from its numeric tag and string value, so ID
            // must be a GeneralName tag such as GeneralName.DnsName.
            return new GeneralNames(SANs.Select(el => new GeneralName(el.ID, el.Value)).ToArray());

        }

        public override void Serialize(Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            writer.WritePropertyName("sans");
            JsonSerializer.Serialize(writer, SANs, options);
        }

        public override void Deserialize(JsonElement element, JsonSerializerOptions options)
        {
            if (!element.TryGetProperty("sans", out JsonElement prop))
            {
                throw new Exception("sans is not found");
            }
            SANs = JsonSerializer.Deserialize<List<CertificateSAN>>(prop, options);
        }
    }

    /// <summary>
    /// One subject alternative name entry: ID is the GeneralName tag number and Value is its text.
    /// </summary>
    public class CertificateSAN 
    {
        public CertificateSAN(int id, string value)
        {
            ID = id;
            Value = value;
        }

        public int ID { get; set; }
        public string Value { get; set; }
    }

    public class CertificateExtension_KeyUsage : CertificateExtension
    {
        [JsonPropertyName("usage")]
        public int Usage;

        public CertificateExtension_KeyUsage() : base(X509Extensions.KeyUsage.Id, true) { }

        public override IAsn1Convertible GetASN1Value()
        {
            // Usage is a KeyUsage bit mask, for example KeyUsage.DigitalSignature |
            // KeyUsage.KeyEncipherment, and is passed to BouncyCastle unchanged.
            return new KeyUsage(Usage);
        }

        public override void Serialize(Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            writer.WriteNumber("usage", Usage);
        }

        public override void Deserialize(JsonElement element, JsonSerializerOptions options)
        {
            if (!element.TryGetProperty("usage", out JsonElement prop))
            {
                throw new Exception("usage not found");
            }

            Usage = prop.GetInt32();
        }
    }

    public class CertificateExtension_ExtendedKeyUsage : CertificateExtension
    {
        [JsonPropertyName("purposes")]
        public List<KeyPurposeID> Purposes;

        public CertificateExtension_ExtendedKeyUsage() : base(X509Extensions.ExtendedKeyUsage.Id, true)
        {
            Purposes = new List<KeyPurposeID>();
        }

        public override IAsn1Convertible GetASN1Value()
        {
            // The cast succeeds because KeyPurposeID derives from DerObjectIdentifier and
            // IEnumerable<T> is covariant.
            return new ExtendedKeyUsage((IEnumerable<DerObjectIdentifier>)Purposes);
        }

        public override void Serialize(Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            writer.WritePropertyName("purposes");
            JsonSerializer.Serialize(writer, Purposes, options);
        }

        public override void Deserialize(JsonElement element, JsonSerializerOptions options)
        {
            if (!element.TryGetProperty("purposes", out JsonElement prop))
            {
                throw new Exception("sans is not found");
            }
            Purposes = JsonSerializer.Deserialize<List<KeyPurposeID>>(prop, options);
        }
    }

    public class CertificateExtension_BasicConstraint : CertificateExtension
    {
        [JsonPropertyName("isCA")]
        public bool IsCA;
        
        public CertificateExtension_BasicConstraint() : base(X509Extensions.BasicConstraints.Id, true) { }

        public override IAsn1Convertible GetASN1Value()
        {
            // Only the CA flag is encoded; no path length constraint is set.
            return new BasicConstraints(IsCA);
        }

        public override void Serialize(Utf8JsonWriter writer, JsonSerializerOptions options)
        {
            writer.WriteBoolean("isCA", IsCA);
        }

        public override void Deserialize(JsonElement element, JsonSerializerOptions options)
        {
            if (!element.TryGetProperty("isCA", out JsonElement prop))
            {
                throw new Exception("isCA not found");
            }
            IsCA = prop.GetBoolean();
        }
    }

}
