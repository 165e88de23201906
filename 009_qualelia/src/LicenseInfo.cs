using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using qualelia.HD.Common;

internal class LicenseInfo
{
    public string ContainerId;

    public string ContainerType;

    public string Identifier;

    public string Customer;

    public string LastErrorMessage;

    public int EupDays;

    public int EupBuildDays;

    public int DemoDays;

    public int SpareHours;

    public DateTime LicenseExpiryTime;

    public hdstatb State;

    public List<LicenseOption> Options;

    public string DisplayName => Identifier + " | " + ContainerId;

    public LicenseInfo()
    {
        ContainerId = "";
        ContainerType = "";
        Customer = "";
        Identifier = "";
        State = hdstatb.hdstatf;
        LicenseExpiryTime = DateTime.MinValue;
        LastErrorMessage = "";
        Options = new List<LicenseOption>();
    }

    public string GetActiveContainerId()
    {
        // An empty result means either no container id or a container not flagged as available.
        if (string.IsNullOrEmpty(ContainerId) || !IsContainerAvailable)
        {
            return "";
        }
        // Only a '(' after the first character cuts the id. An id that starts with '(' is returned
        // whole.
        int index = ContainerId.IndexOf('(');
        if (index <= 0)
        {
            return ContainerId;
        }
        return ContainerId.Substring(0, index);
    }

    public string GetDisplayText()
    {
        if (string.IsNullOrEmpty(ContainerId))
        {
            return string.Empty;
        }
        // For this container type, the display text is just the identifier, which may be empty.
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

    public string GetContainerType()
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
            // The suffix is the text between " (" and the last character, which is taken to be
            // ")". For "ABC (xyz)" the index is 3, the suffix is "xyz" and the name is "ABC".
            suffix = ContainerId.Substring(index + 2, ContainerId.Length - index - 3);
            return ContainerId.Substring(0, index);
        }
        return ContainerId;
    }

    public bool IsWibuContainer => ContainerType.StartsWith("WIBU");

    public bool IsMarxContainer => ContainerType.StartsWith("MARX");

    public bool IsContainerAvailable => State.HasFlag(hdstatb.hdstata);

    public bool IsLicenseValid => State.HasFlag(hdstatb.hdstatb);

    public bool HasStateFlagC => State.HasFlag(hdstatb.hdstatc);

    public bool HasStateFlagD => State.HasFlag(hdstatb.hdstatd);

    public bool HasStateFlagE => State.HasFlag(hdstatb.hdstate);

    public bool IsEupUnlimited => EupDays == 65535;

    public DateTime EupDate
    {
        get
        {
            // Negative day counts have no date and are reported as MinValue.
            if (EupDays >= 0)
            {
                return LicenseProducts.DayToDate(EupDays);
            }
            return DateTime.MinValue;
        }
    }

    public DateTime EupBuildDate => LicenseProducts.DayToDate(EupBuildDays);

    public bool IsDemo => DemoDays != 0;

    public bool HasExpiry()
    {
        if (DemoDays != 0)
        {
            return true;
        }
        if (SpareHours != 0)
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
    /// Returns the smallest remaining day count from the demo day, the spare hours and the expiry
    /// time. It returns int.MaxValue when none of them is set. For example, 36 spare hours round to
    /// 2 days.
    /// </summary>
    public int GetDaysUntilExpiry()
    {
        int days = int.MaxValue;
        if (DemoDays != 0)
        {
            // DemoDays is a day number on the same scale as LicenseProducts.DateToDay, so this
            // gives the days left until that day.
            days = DemoDays - LicenseProducts.DateToDay(DateTime.UtcNow.Date);
        }
        if (SpareHours != 0)
        {
            days = Math.Min(days, (int)Math.Round((double)SpareHours / 24.0));
        }
        if (LicenseExpiryTime != DateTime.MinValue)
        {
            TimeSpan timeSpan = LicenseExpiryTime - DateTime.UtcNow;
            days = Math.Min(days, (int)Math.Round(timeSpan.TotalDays));
        }
        return days;
    }

    /// <summary>
    /// Maps "no expiry" to 0 and "already expired" to -1. A result of 0 is therefore ambiguous with
    /// an expiry that is 0 days away.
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

    public int GetDaysUntilOptionExpiry()
    {
        if (Options.Count == 0)
        {
            return int.MaxValue;
        }
        // Options with no quantity or with DemoDays of 0 map to int.MaxValue, so they never win
        // the minimum. If all options map that way, the result is int.MaxValue and is returned
        // unchanged instead of being offset by today's day number.
        int day = Options.Min((LicenseOption option) => (option.Quantity > 0 && option.DemoDays > 0) ? option.DemoDays : int.MaxValue);
        if (day == int.MaxValue)
        {
            return day;
        }
        return day - LicenseProducts.DateToDay(DateTime.UtcNow.Date);
    }

    /// <summary>
    /// Same mapping as GetRemainingDays, applied to demo options: 0 means none expire and -1 means
    /// one has expired.
    /// </summary>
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
        return Options.Any((LicenseOption option) => option.Quantity > 0 && option.DemoDays > 0);
    }

    /// <summary>
    /// Binary search over Options, so Options must stay sorted by Id. ReadXml ensures this by
    /// sorting after loading. An invalid licence reports every option as absent.
    /// </summary>
    private LicenseOption FindOption(int id)
    {
        if (!IsLicenseValid)
        {
            return null;
        }
        if (Options.Count == 0)
        {
            return null;
        }
        int low = 0;
        int high = Options.Count - 1;
        int middle;
        do
        {
            middle = (low + high) / 2;
            int comparison = id.CompareTo(Options[middle].Id);
            if (comparison == 0)
            {
                return Options[middle];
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

    public virtual int GetOptionQuantity(int id)
    {
        return FindOption(id)?.Quantity ?? 0;
    }

    public virtual int GetOptionQuantity(int id, out bool isDemo)
    {
        LicenseOption option = FindOption(id);
        if (option == null)
        {
            isDemo = false;
            return 0;
        }
        isDemo = option.DemoDays != 0;
        return option.Quantity;
    }

    public virtual bool IsOptionLicensed(int id)
    {
        LicenseOption option = FindOption(id);
        if (option == null)
        {
            return false;
        }
        return option.Quantity > 0;
    }

    /// <summary>
    /// Compares by position, which relies on both lists being sorted by Id. DemoDays is not
    /// compared.
    /// </summary>
    public bool HasSameOptions(LicenseInfo other)
    {
        if (Options.Count != other.Options.Count)
        {
            return false;
        }
        // other must not be null.
        for (int i = 0; i < other.Options.Count; i++)
        {
            if (Options[i].Id != other.Options[i].Id || Options[i].Quantity != other.Options[i].Quantity)
            {
                return false;
            }
        }
        return true;
    }

    public void WriteXml(XmlWriter writer)
    {
        XmlHelper.AddElement(writer, "ContainerId", ContainerId);
        XmlHelper.AddElement(writer, "ContainerType", ContainerType);
        XmlHelper.AddElement(writer, "Identifier", Identifier);
        XmlHelper.AddElement(writer, "Customer", Customer);
        XmlHelper.AddElement(writer, "EupDays", EupDays);
        XmlHelper.AddElement(writer, "EupBuildDays", EupBuildDays);
        XmlHelper.AddElement(writer, "DemoDays", DemoDays);
        XmlHelper.AddElement(writer, "SpareHours", SpareHours);
        XmlHelper.AddElement(writer, "LicenseExpiryTime", LicenseExpiryTime.Ticks);
        XmlHelper.AddElement(writer, "State", (int)State);
        // An empty message is omitted. On reading, a missing element keeps the current value.
        if (!string.IsNullOrEmpty(LastErrorMessage))
        {
            XmlHelper.AddElement(writer, "LastErrorMessage", LastErrorMessage);
        }
        writer.WriteStartElement("Options");
        foreach (LicenseOption item in Options)
        {
            writer.WriteStartElement("Option");
            XmlHelper.WriteAttribute(writer, "Id", item.Id);
            XmlHelper.WriteAttribute(writer, "Quantity", item.Quantity);
            XmlHelper.WriteAttribute(writer, "DemoDays", item.DemoDays);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    public void ReadXml(XmlNode node)
    {
        if (node == null)
        {
            return;
        }
        ContainerId = XmlHelper.LoadElementString(node, "ContainerId", ContainerId);
        ContainerType = XmlHelper.LoadElementString(node, "ContainerType", ContainerType);
        Identifier = XmlHelper.LoadElementString(node, "Identifier", Identifier);
        Customer = XmlHelper.LoadElementString(node, "Customer", Customer);
        EupDays = XmlHelper.LoadElementInt(node, "EupDays", EupDays);
        EupBuildDays = XmlHelper.LoadElementInt(node, "EupBuildDays", EupBuildDays);
        DemoDays = XmlHelper.LoadElementInt(node, "DemoDays", DemoDays);
        SpareHours = XmlHelper.LoadElementInt(node, "SpareHours", SpareHours);
        // Ticks are stored without the kind, so the loaded value is always tagged UTC. This keeps
        // the subtraction from DateTime.UtcNow in GetDaysUntilExpiry consistent.
        LicenseExpiryTime = new DateTime(XmlHelper.LoadElementLong(node, "LicenseExpiryTime", LicenseExpiryTime.Ticks), DateTimeKind.Utc);
        State = (hdstatb)XmlHelper.LoadElementInt(node, "State", (int)State);
        LastErrorMessage = XmlHelper.LoadElementString(node, "LastErrorMessage", LastErrorMessage);
        // Loaded options are appended to any options already in the list. FromXml always starts
        // from a new instance.
        foreach (XmlNode item in node.SelectNodes("Options/Option"))
        {
            int id = XmlHelper.LoadAttributeInt(item, "Id", -1);
            // Options without a readable Id get -1 and are dropped.
            if (id >= 0)
            {
                LicenseOption option = new LicenseOption(id);
                option.Quantity = XmlHelper.LoadAttributeInt(item, "Quantity", option.Quantity);
                option.DemoDays = XmlHelper.LoadAttributeInt(item, "DemoDays", option.DemoDays);
                Options.Add(option);
            }
        }
        // Required by the binary search in FindOption and by the index-by-index comparison in
        // HasSameOptions.
        Options.Sort();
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
        xmlWriter.Close();
        return stringBuilder.ToString();
    }

    public static LicenseInfo FromXml(string xml)
    {
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }
        try
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            LicenseInfo obj = new LicenseInfo();
            // If the root element is not named LicenseInfo, the indexer yields null. ReadXml then
            // does nothing and a default instance is returned.
            obj.ReadXml(xmlDocument["LicenseInfo"]);
            return obj;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
