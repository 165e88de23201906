using qualelia.HD.Client;
using qualelia.HD.Client.Forms.DataVisualization;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.nordaVo;
using qualelia.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads measurement-file metadata through the file library. Every info-field lookup returns an
/// empty string or false instead of throwing, so callers can parse results without try blocks.
/// </summary>
internal static class DatFileHelper
{
    private static readonly HashSet<hdcfb> scaledTypes;
    private static readonly HashSet<hdcfb> dualScaleTypes;
    private static readonly Dictionary<string, hdcfb> typeNames;

    static DatFileHelper()
    {
        typeNames = new Dictionary<string, hdcfb>();
        // Single-scaled integer types, for which TryGetMultOffset derives a linear mapping from
        // raw range to minscale/maxscale.
        scaledTypes = new HashSet<hdcfb>()
        {
            hdcfb.hdcfb, hdcfb.hdcfd, hdcfb.hdcfj, hdcfb.hdcfl, hdcfb.hdcfs, hdcfb.hdcfu
        };
        // Types that carry two scale pairs, the second read from the "2"-suffixed fields.
        dualScaleTypes = new HashSet<hdcfb>()
        {
            hdcfb.hdcfc, hdcfb.hdcfk, hdcfb.hdcft
        };
        // Keys are matched case-sensitively. The "nr_" and "ne_" prefixes map to the same types,
        // so both spellings parse alike. Adding a key twice throws in the static constructor and
        // makes the whole class unusable.
        typeNames.Add("int16", hdcfb.hdcfj);
        typeNames.Add("int16dualscale", hdcfb.hdcfk);
        typeNames.Add("int32", hdcfb.hdcfl);
        typeNames.Add("int64", hdcfb.hdcfm);
        typeNames.Add("real", hdcfb.hdcfn);
        typeNames.Add("double", hdcfb.hdcfo);
        typeNames.Add("nr_int16", hdcfb.hdcfb);
        typeNames.Add("nr_int16dualscale", hdcfb.hdcfc);
        typeNames.Add("nr_int32", hdcfb.hdcfd);
        typeNames.Add("nr_int64", hdcfb.hdcfe);
        typeNames.Add("nr_real", hdcfb.hdcff);
        typeNames.Add("nr_double", hdcfb.hdcfg);
        typeNames.Add("text", hdcfb.hdcfp);
        typeNames.Add("ne_bool", hdcfb.hdcfa);
        typeNames.Add("ne_int16", hdcfb.hdcfb);
        typeNames.Add("ne_int16dualscale", hdcfb.hdcfc);
        typeNames.Add("ne_int32", hdcfb.hdcfd);
        typeNames.Add("ne_real", hdcfb.hdcff);
        typeNames.Add("ne_double", hdcfb.hdcfg);
        typeNames.Add("r3_bool", hdcfb.hdcfr);
        typeNames.Add("r3_int16", hdcfb.hdcfs);
        typeNames.Add("r3_int16dualscale", hdcfb.hdcft);
        typeNames.Add("r3_int32", hdcfb.hdcfu);
        typeNames.Add("r3_real", hdcfb.hdcfv);
        typeNames.Add("r3_double", hdcfb.hdcfw);
    }

    public static int GetFileVersion(this QualeliaFileReader a)
    {
        // Calls a non-public library method by reflection. If the library renames or removes it,
        // GetMethod returns null and this call throws NullReferenceException.
        return (int)a.GetType().GetMethod("GetFileVersion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a, Array.Empty<object>());
    }

    public static string GetInfoField(this QualeliaFileReader a, string b)
    {
        //сейчас вместо null.TryGetValue() кидается exception
        //но главное - в этих методах не должно быть exceptions, и наружу никакие exceptions не кидать!
        try
        {
            if (a.InfoFields.TryGetValue(b, out string r))
                return r;
        }
        catch {}
        // A missing key, a null InfoFields or any lookup exception all end here, so callers cannot
        // tell absent from empty.
        return string.Empty;
    }
    
    public static int GetClockTicks(this QualeliaFileReader a)
    {
        //in 100 Nanoseconds
        int result = 10000;
        // clk is the sample period in seconds. For example, 0.001 s gives 10000 ticks of 100 ns,
        // which is also the default when clk is missing or unparsable.
        if (double.TryParse(a.GetInfoField("clk"), NumberStyles.Float, CultureInfo.InvariantCulture, out double thick)) //in s
            result = (int)Math.Round(thick * 10000000);

        return result;
    }

    public static DateTime ToUtc(DateTime a, string strUTCOffset)
    {
        // file time can be local or utc depending on version
        if (a.Kind == DateTimeKind.Local || a.Kind == DateTimeKind.Unspecified)
        {
            // unspecified is treated as local
            if (!string.IsNullOrEmpty(strUTCOffset))
            {
                // TimeSpan.TryParse does not accept a leading '+', so it is stripped. A leading
                // '-' is kept and yields a negative offset.
                strUTCOffset = strUTCOffset.Replace("+", string.Empty);
                if (TimeSpan.TryParse(strUTCOffset, out TimeSpan utcOffset))
                {
                    // Subtracting the offset turns local file time into UTC. For example, 10:00
                    // with "+01:00" gives 09:00 UTC.
                    return new DateTime(a.Ticks - utcOffset.Ticks, DateTimeKind.Utc);
                }
            }
        }
        // With no usable offset, ToUniversalTime uses the machine's time zone. A Utc value comes
        // back unchanged.
        return a.ToUniversalTime();
    }

    /// <summary>
    /// Moves a forward by c modules of clock period b. For example, clk "0.001" with 500 modules
    /// adds 0.5 s.
    /// </summary>
    public static DateTime AddIntermediateTime(DateTime a, string b, string c)
    {
        if (double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out double clk))
        {
            long clkTicks = (long)Math.Round(clk * 10000000);

            if (int.TryParse(c, NumberStyles.Integer, CultureInfo.InvariantCulture, out int intermediateModules))
            {
                // This module count marks a file still being written, so no end time can be
                // derived yet.
                if (intermediateModules == 1000000000)
                {
                    throw new Exception("DAT file not finished (yet)");
                }


                // This is a long product, so large module counts do not overflow int arithmetic.
                long intermediateTime = clkTicks * intermediateModules;

                a = new DateTime(a.Ticks + intermediateTime, a.Kind);
            }
        }
        // Unparsable b or c leaves a unchanged apart from the UTC conversion.
        return a.ToUniversalTime();
    }

    public static DateTime GetStartTimeUtc(this QualeliaFileReader a)
    {
        DateTime startTime = a.StartTime;

        string fldUtcOffsetChars = a.GetInfoField("$PDA_UtcOffset");

        return ToUtc(startTime, fldUtcOffsetChars);
    }

    public static DateTime GetEndTimeUtc(this QualeliaFileReader a)
    {
        DateTime endTime = a.EndTime;

        string fldUtcOffsetChars = a.GetInfoField("$PDA_UtcOffset");

        return ToUtc(endTime, fldUtcOffsetChars);
    }

    public static bool HasInfoField(this QualeliaFileChannelReader a, string b)
    {
        try { return a.InfoFields.ContainsKey(b); }
        catch {}
        return false;
    }

    public static string GetInfoField(this QualeliaFileChannelReader a, string b)
    {
        try
        {
            if (a.InfoFields.TryGetValue(b, out string result))
                return result;
        }
        catch {}
        return string.Empty;
    }

    public static bool TryGetInfoField(this QualeliaFileChannelReader a, string b, out string c)
    {
        c = null;
        try
        {
            return a.InfoFields.TryGetValue(b, out c);
        }
        catch {}
        return false;
    }

    private static hdcfb ParseDataType(string a)
    {
        // A missing type name and an unknown one give different results: hdcfx for empty, hdcfy
        // for unrecognised.
        if (string.IsNullOrEmpty(a))
            return hdcfb.hdcfx;

        if (!typeNames.TryGetValue(a, out hdcfb res))
            res = hdcfb.hdcfy;

        return res;
    }

    public static hdcfb GetFileDataType(this QualeliaFileReader a)
    {
        return ParseDataType(a.GetInfoField("typ"));
    }

    /// <summary>
    /// For digital channels, the type depends on how many channels are packed: one fits a byte, two
    /// a short, more a short unless the file declares r3_bool.
    /// </summary>
    public static hdcfb GetChannelDataType(this QualeliaFileChannelReader a, int channelsCount)
    {
        hdcfb type;

        if (a.HasInfoField("digchannel"))
        {
            if (a.NonEquidistant)
            {
                type = hdcfb.hdcfa;
            }
            else
            {
                if (channelsCount <= 1)
                {
                    type = hdcfb.hdcfh; //byte
                }
                else if (channelsCount == 2)
                {
                    type = hdcfb.hdcfi; //short
                }
                else
                {
                    string digType = a.GetInfoField("$PDA_Typ");
                    if (digType.Equals("r3_bool"))
                        type = ParseDataType(digType); //r3_bool;
                    else
                        type = hdcfb.hdcfi; //short
                }
            }
        }
        else if (a.Text)
        {
            // Text channels use text256 when fewer than three channels are present and equidistant
            // text otherwise.
            type = channelsCount < 3 ? hdcfb.hdcfp : hdcfb.hdcfq; //text256 or equi text
        }
        else
        {
            type = ParseDataType(a.GetInfoField("$PDA_Typ"));
        }
        return type;
    }

    private static string ReplaceControlCharacters(string t)
    {
        if (t == null)
            return t;

        // replace control characters by spaces, 
        // since Text segments can not handle this
        StringBuilder sb = null;

        for (int i = 0; i < t.Length; i++)
        {
            char c = t[i];
            // Only characters below space (U+0000 to U+001F) are replaced. DEL and other
            // characters pass through.
            if (c < ' ')
            {
                // The builder is created only at the first control character, so clean strings are
                // returned as the same instance without allocation.
                if (sb == null)
                {
                    sb = new StringBuilder();
                    sb.Append(t, 0, i);
                }
                c = ' ';
            }

            if (sb != null)
                sb.Append(c);
        }

        return sb == null ? t : sb.ToString();
    }

    public static HdSegmentText GetSegmentText(this QualeliaFileChannelReader a, bool isDigital)
    {
        var name = ReplaceControlCharacters(a.Name);
        var c1 = ReplaceControlCharacters(a.Comment1);
        var c2 = ReplaceControlCharacters(a.Comment2);
        //unit is handled differently for digital channels
        string unit = isDigital ? string.Empty : ReplaceControlCharacters(a.Unit);
        return new HdSegmentText(name, c1, c2, unit);
    }

    public static bool TryGetVisualRange(this QualeliaFileChannelReader a, out double visualmin, out double visualmax)
    {
        visualmin = double.NaN;
        visualmax = double.NaN;
        if (!a.Digital)
        {
            string hh = a.GetInfoField("visualmin");
            // visualmin and visualmax are parsed with the current culture, unlike the minscale and
            // maxscale values, which use the invariant culture.
            if (!string.IsNullOrEmpty(hh) && double.TryParse(hh, out visualmin))
                if (!string.IsNullOrEmpty(hh) && double.TryParse(a.GetInfoField("visualmax"), out visualmax))
                    return true;
        }
        return false;
    }

    private static bool TryGetScale(QualeliaFileChannelReader a, out double min, out double max, string suffix = "")
    {
        min = max = double.NaN;
        string hh = a.GetInfoField("minscale" + suffix);
        if (!string.IsNullOrEmpty(hh))
        {
            if (double.TryParse(hh, NumberStyles.Float, CultureInfo.InvariantCulture, out min))
            {
                hh = a.GetInfoField("maxscale" + suffix);
                if (!string.IsNullOrEmpty(hh) && double.TryParse(hh, NumberStyles.Float, CultureInfo.InvariantCulture, out max))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps the full raw integer range onto minscale..maxscale. For example, int16 with a scale of
    /// 0..100 gives mult = 100/65535 ≈ 0.0015259, and offset = 0 − mult·(−32768) ≈ 50.0008.
    /// </summary>
    public static bool TryGetMultOffset(this QualeliaFileChannelReader a, hdcfb b, out double mult, out double offset)
    {
        //lets compute mult and offset from 1b values
        mult = 1.0;
        offset = 0.0;
        // Only types in scaledTypes get past here. On failure, mult and offset stay at identity
        // (1, 0).
        if (!scaledTypes.Contains(b))
            return false;

        double min, max;
        if (!TryGetScale(a, out min, out max)) //TD-99484
            return false;

        double vymin, vymax;
        switch (b)
        {
            case hdcfb.hdcfb:
            case hdcfb.hdcfj:
            case hdcfb.hdcfs:
                vymin = -32768;
                vymax = 32767;
                break;
            case hdcfb.hdcfd:
            case hdcfb.hdcfl:
            case hdcfb.hdcfu:
                vymin = -2147483648;
                vymax = 2147483647;
                break;
            // These int64 types are not in scaledTypes, so this case is never reached through the
            // earlier check.
            case hdcfb.hdcfe:
            case hdcfb.hdcfm:
                vymin = -9223372036854775808;
                vymax = 9223372036854775807;
                break;
            default:
                vymin = 0;
                vymax = 0;
                break;
        }
        // The default case leaves both bounds at zero, which marks the type as having no raw range
        // to scale from.
        if (vymin != 0 && vymax != 0)
        {
            mult = (max - min) / (vymax - vymin);
            offset = min - mult * vymin;
            return true;
        }
        return false;
    }

    public static bool TryGetDualScale(this QualeliaFileChannelReader a, hdcfb b, out double m0, out double o0, out double m1, out double o1)
    {
        m0 = m1 = double.NaN;
        o0 = o1 = double.NaN;
        // The m and o outputs receive the min and max scale values as read, not a computed
        // multiplier and offset.
        if (dualScaleTypes.Contains(b))
            if (TryGetScale(a, out m0, out o0))
                if (TryGetScale(a, out m1, out o1, "2"))
                    return true;
        return false;
    }
}
