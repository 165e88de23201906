/*
 * Holds one license container's fields and option list, answers expiry and option queries, and
 * round-trips everything through XML. ReadXml fills the fields and sorts options by ek, and both
 * FindOption's binary search and hdstatm's positional comparison rely on that order. hdstatq and
 * ToXml wrap reading and writing with a LicenseInfo root element. Day-valued fields are day
 * numbers converted through hdstatd, and option lookups answer nothing unless the license-valid
 * State flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using qualelia.HD.Common;

internal class hdstatc
{
    public string ContainerId;

    public string ContainerType;

    public string Identifier;

    public string eo;

    public string ep;

    public int eq;

    public int EupBuildDays;

    public int es;

    public int et;

    public DateTime LicenseExpiryTime;

    public hdstatb State;

    public List<hdstata> ew;

    public string DisplayName => Identifier + " | " + ContainerId;

    public hdstatc()
    {
        // Strings start empty rather than null so the StartsWith and IsNullOrEmpty checks do not
        // meet null; DateTime.MinValue in LicenseExpiryTime means no expiry time.
        ContainerId = "";
        ContainerType = "";
        eo = "";
        Identifier = "";
        State = global::hdstatb.hdstatf;
        LicenseExpiryTime = DateTime.MinValue;
        ep = "";
        ew = new List<hdstata>();
    }

    /// <summary>
    /// Only when the hdstatp flag is set, returns ContainerId cut before its first '(', so "A(B)"
    /// gives "A"; an id that lacks '(' or starts with it comes back whole.
    /// </summary>
    public string hdstatb()
    {
        if (string.IsNullOrEmpty(ContainerId) || !hdstatp)
        {
            return "";
        }
        int index = ContainerId.IndexOf('(');
        if (index <= 0)
        {
            return ContainerId;
        }
        return ContainerId.Substring(0, index);
    }

    /// <summary>
    /// Containers whose type starts with MARX show only Identifier. Others show Identifier with the
    /// container name in parentheses, so Identifier "Lab" and ContainerId "Box (7)" give "Lab
    /// (Box)", and an empty Identifier leaves "Box".
    /// </summary>
    public string hdstatd()
    {
        if (string.IsNullOrEmpty(ContainerId))
        {
            return string.Empty;
        }
        if (IsMarxContainer)
        {
            return Identifier;
        }
        string containerName = SplitContainerId(out var suffix);
        if (string.IsNullOrEmpty(Identifier))
        {
            return containerName;
        }
        return Identifier + " (" + containerName + ")";
    }

    public string ex()
    {
        if (string.IsNullOrEmpty(ContainerType))
        {
            return string.Empty;
        }
        return ContainerType;
    }

    public string GetContainerSuffix()
    {
        if (string.IsNullOrEmpty(ContainerId))
        {
            return string.Empty;
        }
        SplitContainerId(out var suffix);
        return suffix;
    }

    /// <summary>
    /// Splits at the first " (" and drops the last character: "Box (7)" has the split at index 3,
    /// so the suffix is Substring(5, 7 - 3 - 3) = "7" and "Box" is returned. A split found at index
    /// 0 is ignored and the whole id is returned.
    /// </summary>
    private string SplitContainerId(out string suffix)
    {
        suffix = string.Empty;
        if (string.IsNullOrEmpty(ContainerId))
        {
            return string.Empty;
        }
        int index = ContainerId.IndexOf(" (");
        if (index > 0)
        {
            suffix = ContainerId.Substring(index + 2, ContainerId.Length - index - 3);
            return ContainerId.Substring(0, index);
        }
        return ContainerId;
    }

    public bool hdstatn => ContainerType.StartsWith("WIBU");

    public bool IsMarxContainer => ContainerType.StartsWith("MARX");

    public bool hdstatp => State.HasFlag(global::hdstatb.hdstata);

    public bool IsLicenseValid => State.HasFlag(global::hdstatb.hdstatb);

    public bool hdstatr => State.HasFlag(global::hdstatb.hdstatc);

    public bool HasStateFlagD => State.HasFlag(global::hdstatb.hdstatd);

    public bool HasStateFlagE => State.HasFlag(global::hdstatb.hdstate);

    public bool hdstatu => eq == 65535;

    public DateTime hdstatv
    {
        get
        {
            if (eq >= 0)
            {
                return global::hdstatd.hdstatb(eq);
            }
            return DateTime.MinValue;
        }
    }

    public DateTime hdstatw => global::hdstatd.hdstatb(EupBuildDays);

    public bool IsDemo => es != 0;

    public bool HasExpiry()
    {
        if (es != 0)
        {
            return true;
        }
        if (et != 0)
        {
            return true;
        }
        if (LicenseExpiryTime != DateTime.MinValue)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the smallest of up to three limits, with int.MaxValue meaning none: es as an absolute
    /// day number minus today's, et hours as days, and the time left until LicenseExpiryTime.
    /// Math.Round rounds halves to even, so et = 36 hours (1.5 days) gives 2 and 60 hours (2.5)
    /// also gives 2.
    /// </summary>
    public int GetDaysUntilExpiry()
    {
        int days = int.MaxValue;
        if (es != 0)
        {
            days = es - global::hdstatd.DateToDay(DateTime.UtcNow.Date);
        }
        if (et != 0)
        {
            days = Math.Min(days, (int)Math.Round((double)et / 24.0));
        }
        if (LicenseExpiryTime != DateTime.MinValue)
        {
            TimeSpan timeSpan = LicenseExpiryTime - DateTime.UtcNow;
            days = Math.Min(days, (int)Math.Round(timeSpan.TotalDays));
        }
        return days;
    }

    /// <summary>
    /// No limit becomes 0 and a passed limit becomes -1, so a 0 is told apart from a limit due
    /// today only through HasExpiry, which tests the same three fields.
    /// </summary>
    public int GetRemainingDays()
    {
        int days = GetDaysUntilExpiry();
        if (days == int.MaxValue)
        {
            return 0;
        }
        if (days < 0)
        {
            return -1;
        }
        return days;
    }

    /// <summary>
    /// Only options with positive quantity and positive hdstatc take part; the others count as
    /// int.MaxValue and never win the minimum, so with none left the result stays int.MaxValue.
    /// Example: hdstatc values 3000 and 2990 with today at day 2980 give 10.
    /// </summary>
    public int GetDaysUntilOptionExpiry()
    {
        if (ew.Count == 0)
        {
            return int.MaxValue;
        }
        int day = ew.Min((hdstata option) => (option.hdstatb > 0 && option.hdstatc > 0) ? option.hdstatc : int.MaxValue);
        if (day == int.MaxValue)
        {
            return day;
        }
        return day - global::hdstatd.DateToDay(DateTime.UtcNow.Date);
    }

    public int GetRemainingOptionDays()
    {
        int days = GetDaysUntilOptionExpiry();
        if (days == int.MaxValue)
        {
            return 0;
        }
        if (days < 0)
        {
            return -1;
        }
        return days;
    }

    public bool HasDemoOptions()
    {
        return ew.Any((hdstata option) => option.hdstatb > 0 && option.hdstatc > 0);
    }

    /// <summary>
    /// Binary search on ek, so ew must be sorted ascending, as ReadXml leaves it. Example: ids [3,
    /// 7, 9] and id 9: middle 1 holds 7, low becomes 2, and middle 2 matches. Returns null when the
    /// license-valid flag is clear, so the lookups below then report 0 or false.
    /// </summary>
    private hdstata FindOption(int id)
    {
        if (!IsLicenseValid)
        {
            return null;
        }
        if (ew.Count == 0)
        {
            return null;
        }
        int low = 0;
        int high = ew.Count - 1;
        int middle;
        do
        {
            middle = (low + high) / 2;
            int comparison = id.CompareTo(ew[middle].ek);
            if (comparison == 0)
            {
                return ew[middle];
            }
            if (comparison < 0)
            {
                high = middle - 1;
            }
            else
            {
                low = middle + 1;
            }
        }
        while (low <= high);
        return null;
    }

    public virtual int hdstats(int id)
    {
        return FindOption(id)?.hdstatb ?? 0;
    }

    /// <summary>
    /// isDemo is true when hdstatc is nonzero; a missing option gives 0 and false.
    /// </summary>
    public virtual int hdstats(int id, out bool isDemo)
    {
        hdstata option = FindOption(id);
        if (option == null)
        {
            isDemo = false;
            return 0;
        }
        isDemo = option.hdstatc != 0;
        return option.hdstatb;
    }

    public virtual bool IsOptionLicensed(int id)
    {
        hdstata option = FindOption(id);
        if (option == null)
        {
            return false;
        }
        return option.hdstatb > 0;
    }

    /// <summary>
    /// Compares options position by position on ek and hdstatb, so both lists must be in the same
    /// order, which ReadXml's sort gives.
    /// </summary>
    public bool hdstatm(hdstatc other)
    {
        if (ew.Count != other.ew.Count)
        {
            return false;
        }
        for (int i = 0; i < other.ew.Count; i++)
        {
            if (ew[i].ek != other.ew[i].ek || ew[i].hdstatb != other.ew[i].hdstatb)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A quick check before the full comparison (hdstatm): equal options give equal numbers. It
    /// covers the demo days, which hdstatm does not compare.
    /// </summary>
    public int hdstatg()
    {
        int hash = ew.Count;
        foreach (hdstata option in ew)
        {
            hash = hash * 31 + (option.ek ^ option.hdstatb ^ option.hdstatc);
        }
        return hash;
    }

    /// <summary>
    /// Writes child elements only; the caller opens and closes the enclosing element, as ToXml
    /// does. LicenseExpiryTime goes out as ticks and State as an integer, the forms ReadXml reads
    /// back.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        XmlHelper.AddElement(writer, "ContainerId", ContainerId);
        XmlHelper.AddElement(writer, "ContainerType", ContainerType);
        XmlHelper.AddElement(writer, "Identifier", Identifier);
        XmlHelper.AddElement(writer, "Customer", eo);
        XmlHelper.AddElement(writer, "EupDays", eq);
        XmlHelper.AddElement(writer, "EupBuildDays", EupBuildDays);
        XmlHelper.AddElement(writer, "DemoDays", es);
        XmlHelper.AddElement(writer, "SpareHours", et);
        XmlHelper.AddElement(writer, "LicenseExpiryTime", LicenseExpiryTime.Ticks);
        XmlHelper.AddElement(writer, "State", (int)State);
        if (!string.IsNullOrEmpty(ep))
        {
            XmlHelper.AddElement(writer, "LastErrorMessage", ep);
        }
        writer.WriteStartElement("Options");
        foreach (hdstata item in ew)
        {
            writer.WriteStartElement("Option");
            XmlHelper.WriteAttribute(writer, "Id", item.ek);
            XmlHelper.WriteAttribute(writer, "Quantity", item.hdstatb);
            XmlHelper.WriteAttribute(writer, "DemoDays", item.hdstatc);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Each loader takes the field's current value as its default, so missing elements leave fields
    /// unchanged; a null node changes nothing.
    /// </summary>
    public void ReadXml(XmlNode node)
    {
        if (node == null)
        {
            return;
        }
        ContainerId = XmlHelper.LoadElementString(node, "ContainerId", ContainerId);
        ContainerType = XmlHelper.LoadElementString(node, "ContainerType", ContainerType);
        Identifier = XmlHelper.LoadElementString(node, "Identifier", Identifier);
        eo = XmlHelper.LoadElementString(node, "Customer", eo);
        eq = XmlHelper.LoadElementInt(node, "EupDays", eq);
        EupBuildDays = XmlHelper.LoadElementInt(node, "EupBuildDays", EupBuildDays);
        es = XmlHelper.LoadElementInt(node, "DemoDays", es);
        et = XmlHelper.LoadElementInt(node, "SpareHours", et);
        // Marked UTC because GetDaysUntilExpiry subtracts DateTime.UtcNow from it.
        LicenseExpiryTime = new DateTime(XmlHelper.LoadElementLong(node, "LicenseExpiryTime", LicenseExpiryTime.Ticks), DateTimeKind.Utc);
        State = (hdstatb)XmlHelper.LoadElementInt(node, "State", (int)State);
        ep = XmlHelper.LoadElementString(node, "LastErrorMessage", ep);
        // Options are appended to ew; an Option without an Id gets -1 and is skipped like any
        // negative id.
        foreach (XmlNode item in node.SelectNodes("Options/Option"))
        {
            int id = XmlHelper.LoadAttributeInt(item, "Id", -1);
            if (id >= 0)
            {
                hdstata option = new hdstata(id);
                option.hdstatb = XmlHelper.LoadAttributeInt(item, "Quantity", option.hdstatb);
                option.hdstatc = XmlHelper.LoadAttributeInt(item, "DemoDays", option.hdstatc);
                ew.Add(option);
            }
        }
        ew.Sort();
    }

    public string ToXml()
    {
        StringBuilder stringBuilder = new StringBuilder();
        XmlWriter xmlWriter = XmlWriter.Create(stringBuilder);
        xmlWriter.WriteStartDocument();
        xmlWriter.WriteStartElement("LicenseInfo");
        WriteXml(xmlWriter);
        xmlWriter.WriteEndElement();
        xmlWriter.WriteEndDocument();
        // Close flushes the writer, so the StringBuilder holds the full text only afterwards.
        xmlWriter.Close();
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Empty input, or any exception while parsing or reading, gives null. If the root is not named
    /// LicenseInfo, the indexer yields null and ReadXml returns at once, leaving a default
    /// instance.
    /// </summary>
    public static hdstatc hdstatq(string xml)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }
        try
        {
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps the load from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            hdstatc obj = new hdstatc();
            obj.ReadXml(xmlDocument["LicenseInfo"]);
            return obj;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
