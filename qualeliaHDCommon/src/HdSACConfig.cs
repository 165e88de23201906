using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    public enum HdReservedLicenseType
    {
        Client = 0,
        QPanel = 1,
    }

    public enum SACFilterType
    {
        Allow = 0,
        Disallow = 1,
    }

    /// <summary>
    /// A client name for which the server keeps a client and/or a qPanel licence free.
    /// </summary>
    [DataContract]
    public class HdSACReservedLicense
    {
        [DataMember] public string Name = "";
        [DataMember] public bool ClientLicense;
        [DataMember] public bool QPanelLicense;

        public override bool Equals(object obj)
        {
            return obj is HdSACReservedLicense other && Name == other.Name && ClientLicense == other.ClientLicense && QPanelLicense == other.QPanelLicense;
        }

        public override int GetHashCode()
        {
            return (Name ?? "").GetHashCode();
        }
    }

    /// <summary>
    /// Allows or refuses clients whose name matches the pattern and whose address lies from From
    /// to To; IPAddress.Any in a bound leaves that bound open. The addresses travel as text.
    /// </summary>
    [DataContract]
    public class SACFilter
    {
        [DataMember] public string Name = "";
        [DataMember] public SACFilterType Type;
        [DataMember] public string ClientNamePattern = "*";
        [DataMember] private string from = IPAddress.Any.ToString();
        [DataMember] private string to = IPAddress.Any.ToString();

        public IPAddress From
        {
            get { return IPAddress.Parse(from); }
            set { from = (value ?? IPAddress.Any).ToString(); }
        }

        public IPAddress To
        {
            get { return IPAddress.Parse(to); }
            set { to = (value ?? IPAddress.Any).ToString(); }
        }

        public override bool Equals(object obj)
        {
            return obj is SACFilter other && Name == other.Name && Type == other.Type && ClientNamePattern == other.ClientNamePattern && from == other.from && to == other.to;
        }

        public override int GetHashCode()
        {
            return (Name ?? "").GetHashCode();
        }
    }

    /// <summary>
    /// Server access control: reserved licences and the filters that decide which clients may
    /// connect.
    /// </summary>
    [DataContract]
    public class HdSACConfig
    {
        [DataMember] public bool EnableReservedLicenses;
        [DataMember] public List<HdSACReservedLicense> ReservedLicenses = new List<HdSACReservedLicense>();
        [DataMember] public bool OnlyAllowedClients;
        [DataMember] public List<SACFilter> Filters = new List<SACFilter>();

        public List<HdSACReservedLicense> GetReservedLicenses(HdReservedLicenseType type)
        {
            return ReservedLicenses.Where(l => type == HdReservedLicenseType.Client ? l.ClientLicense : l.QPanelLicense).ToList();
        }

        /// <summary>
        /// A deep copy, so editing the copy leaves this one as it was.
        /// </summary>
        public HdSACConfig Clone()
        {
            return new HdSACConfig
            {
                EnableReservedLicenses = EnableReservedLicenses,
                OnlyAllowedClients = OnlyAllowedClients,
                ReservedLicenses = ReservedLicenses.Select(l => new HdSACReservedLicense { Name = l.Name, ClientLicense = l.ClientLicense, QPanelLicense = l.QPanelLicense }).ToList(),
                Filters = Filters.Select(f => new SACFilter { Name = f.Name, Type = f.Type, ClientNamePattern = f.ClientNamePattern, From = f.From, To = f.To }).ToList(),
            };
        }

        public override bool Equals(object obj)
        {
            return obj is HdSACConfig other && EnableReservedLicenses == other.EnableReservedLicenses && OnlyAllowedClients == other.OnlyAllowedClients
                && ReservedLicenses.SequenceEqual(other.ReservedLicenses) && Filters.SequenceEqual(other.Filters);
        }

        public override int GetHashCode()
        {
            return ReservedLicenses.Count ^ Filters.Count;
        }
    }
}
