/*
 * Extension helpers read metadata from DAT file readers and channel readers. Info-field lookups
 * swallow failures and fall back to empty strings or false. On top of these lookups, the class
 * converts start and end times to UTC using a stored offset field, derives a clock period, and
 * maps type strings to hdcfb values. It also picks a channel's data type from its digital and text
 * flags, replaces control characters in channel text, and turns min/max scale fields into linear
 * multiplier and offset pairs.
 */
using qualelia.HD.Client;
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

internal static class hdcfg
{
    /// <summary>
    /// Only these types let hdcfq compute a single linear scale; for any other type it returns
    /// false before reading scale fields.
    /// </summary>
    private static readonly HashSet<global::hdcfb> scaledTypes;
    /// <summary>
    /// Only these types are accepted by hdcfr, which needs both the plain scale pair and the pair
    /// with suffix "2".
    /// </summary>
    private static readonly HashSet<global::hdcfb> dualScaleTypes;
    /// <summary>
    /// Lookup is case-sensitive, and several prefixes share a value: "nr_int16" and "ne_int16" both
    /// give hdcfb.hdcfb, while "int16" gives hdcfb.hdcfj.
    /// </summary>
    private static readonly Dictionary<string, global::hdcfb> typeNames;

    static hdcfg()
    {
        typeNames = new Dictionary<string, global::hdcfb>();
        scaledTypes = new HashSet<global::hdcfb>()
        {
            global::hdcfb.hdcfb, global::hdcfb.hdcfd, global::hdcfb.hdcfj, global::hdcfb.hdcfl, global::hdcfb.hdcfs, global::hdcfb.hdcfu
        };
        dualScaleTypes = new HashSet<global::hdcfb>()
        {
            global::hdcfb.hdcfc, global::hdcfb.hdcfk, global::hdcfb.hdcft
        };
        typeNames.Add("int16", global::hdcfb.hdcfj);
        typeNames.Add("int16dualscale", global::hdcfb.hdcfk);
        typeNames.Add("int32", global::hdcfb.hdcfl);
        typeNames.Add("int64", global::hdcfb.hdcfm);
        typeNames.Add("real", global::hdcfb.hdcfn);
        typeNames.Add("double", global::hdcfb.hdcfo);
        typeNames.Add("nr_int16", global::hdcfb.hdcfb);
        typeNames.Add("nr_int16dualscale", global::hdcfb.hdcfc);
        typeNames.Add("nr_int32", global::hdcfb.hdcfd);
        typeNames.Add("nr_int64", global::hdcfb.hdcfe);
        typeNames.Add("nr_real", global::hdcfb.hdcff);
        typeNames.Add("nr_double", global::hdcfb.hdcfg);
        typeNames.Add("text", global::hdcfb.hdcfp);
        typeNames.Add("ne_bool", global::hdcfb.hdcfa);
        typeNames.Add("ne_int16", global::hdcfb.hdcfb);
        typeNames.Add("ne_int16dualscale", global::hdcfb.hdcfc);
        typeNames.Add("ne_int32", global::hdcfb.hdcfd);
        typeNames.Add("ne_real", global::hdcfb.hdcff);
        typeNames.Add("ne_double", global::hdcfb.hdcfg);
        typeNames.Add("r3_bool", global::hdcfb.hdcfr);
        typeNames.Add("r3_int16", global::hdcfb.hdcfs);
        typeNames.Add("r3_int16dualscale", global::hdcfb.hdcft);
        typeNames.Add("r3_int32", global::hdcfb.hdcfu);
        typeNames.Add("r3_real", global::hdcfb.hdcfv);
        typeNames.Add("r3_double", global::hdcfb.hdcfw);
    }

    /// <summary>
    /// Calls the reader's non-public instance method GetFileVersion by reflection, so that method
    /// must exist under that name and return an int, or this fails at run time.
    /// </summary>
    public static int GetFileVersion(this QualeliaFileReader a)
    {
        return (int)a.GetType().GetMethod("GetFileVersion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(a, Array.Empty<object>());
    }

    /// <summary>
    /// Callers cannot tell an absent key from a present empty value, since both give an empty
    /// string.
    /// </summary>
    public static string hdcfa(this QualeliaFileReader a, string b)
    {
        //сейчас вместо null.TryGetValue() кидается exception
        //но главное - в этих методах не должно быть exceptions, и наружу никакие exceptions не кидать!
        try
        {
            if (a.InfoFields.TryGetValue(b, out string r))
                return r;
        }
        catch {}
        return string.Empty;
    }
    
    /// <summary>
    /// Example: "clk" of "0.0005" gives Math.Round(0.0005 * 10000000) = 5000; a missing or
    /// unparsable field keeps the default 10000.
    /// </summary>
    public static int hdcfb(this QualeliaFileReader a)
    {
        //in 100 Nanoseconds
        int result = 10000;
        if (double.TryParse(a.hdcfa("clk"), NumberStyles.Float, CultureInfo.InvariantCulture, out double thick)) //in s
            result = (int)Math.Round(thick * 10000000);

        return result;
    }

    /// <summary>
    /// For Local or Unspecified times with a parsable offset, the offset is subtracted from the
    /// ticks directly, ignoring the machine's zone: 10:00 with "+02:00" becomes 08:00 UTC, with
    /// "-05:00" 15:00 UTC. Otherwise ToUniversalTime applies, leaving Utc values unchanged.
    /// </summary>
    public static DateTime hdcfc(DateTime a, string strUTCOffset)
    {
        // file time can be local or utc depending on version
        if (a.Kind == DateTimeKind.Local || a.Kind == DateTimeKind.Unspecified)
        {
            // unspecified is treated as local
            if (!string.IsNullOrEmpty(strUTCOffset))
            {
                // TimeSpan.TryParse accepts a leading minus but not a plus, so the plus is
                // stripped first.
                strUTCOffset = strUTCOffset.Replace("+", string.Empty);
                if (TimeSpan.TryParse(strUTCOffset, out TimeSpan utcOffset))
                {
                    return new DateTime(a.Ticks - utcOffset.Ticks, DateTimeKind.Utc);
                }
            }
        }
        return a.ToUniversalTime();
    }

    /// <summary>
    /// Advances a by c clock periods of b seconds each: b "0.001" gives 10000 ticks per period, and
    /// c "500" adds 5,000,000 ticks (0.5 s). If either string fails to parse, a is only converted.
    /// The kind of a is kept, so an Unspecified value is converted as local time.
    /// </summary>
    public static DateTime hdcfd(DateTime a, string b, string c)
    {
        if (double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out double clk))
        {
            long clkTicks = (long)Math.Round(clk * 10000000);

            if (int.TryParse(c, NumberStyles.Integer, CultureInfo.InvariantCulture, out int intermediateModules))
            {
                // A count of exactly 1000000000 throws, so callers must be ready for this method
                // to fail.
                if (intermediateModules == 1000000000)
                {
                    throw new Exception("DAT file not finished (yet)");
                }


                long intermediateTime = clkTicks * intermediateModules;

                a = new DateTime(a.Ticks + intermediateTime, a.Kind);
            }
        }
        return a.ToUniversalTime();
    }

    /// <summary>
    /// Both hdcfe and hdcff use the file's "$PDA_UtcOffset" field, so start and end convert
    /// consistently.
    /// </summary>
    public static DateTime hdcfe(this QualeliaFileReader a)
    {
        DateTime startTime = a.StartTime;

        string fldUtcOffsetChars = a.hdcfa("$PDA_UtcOffset");

        return hdcfc(startTime, fldUtcOffsetChars);
    }

    public static DateTime hdcff(this QualeliaFileReader a)
    {
        DateTime endTime = a.EndTime;

        string fldUtcOffsetChars = a.hdcfa("$PDA_UtcOffset");

        return hdcfc(endTime, fldUtcOffsetChars);
    }

    /// <summary>
    /// Also false when the lookup throws.
    /// </summary>
    public static bool av(this QualeliaFileChannelReader a, string b)
    {
        try { return a.InfoFields.ContainsKey(b); }
        catch {}
        return false;
    }

    public static string hdcfh(this QualeliaFileChannelReader a, string b)
    {
        try
        {
            if (a.InfoFields.TryGetValue(b, out string result))
                return result;
        }
        catch {}
        return string.Empty;
    }

    /// <summary>
    /// Unlike hdcfh, presence is reported separately; c is null when the lookup throws.
    /// </summary>
    public static bool hdcfi(this QualeliaFileChannelReader a, string b, out string c)
    {
        c = null;
        try
        {
            return a.InfoFields.TryGetValue(b, out c);
        }
        catch {}
        return false;
    }

    /// <summary>
    /// Null or empty strings give hdcfb.hdcfx, and unknown strings give hdcfb.hdcfy.
    /// </summary>
    private static global::hdcfb ParseDataType(string a)
    {
        if (string.IsNullOrEmpty(a))
            return global::hdcfb.hdcfx;

        if (!typeNames.TryGetValue(a, out global::hdcfb res))
            res = global::hdcfb.hdcfy;

        return res;
    }

    public static global::hdcfb hdcfk(this QualeliaFileReader a)
    {
        return ParseDataType(a.hdcfa("typ"));
    }

    /// <summary>
    /// "digchannel" is checked before the Text flag, so a digital channel is never typed as text.
    /// Digital non-equidistant gives hdcfa; otherwise up to one channel gives hdcfh, two give
    /// hdcfi, and more give the r3_bool type only when "$PDA_Typ" is exactly "r3_bool", else hdcfi.
    /// Text channels give hdcfp below three channels, else hdcfq. All others parse "$PDA_Typ".
    /// </summary>
    public static global::hdcfb hdcfl(this QualeliaFileChannelReader a, int channelsCount)
    {
        global::hdcfb type;

        if (a.av("digchannel"))
        {
            if (a.NonEquidistant)
            {
                type = global::hdcfb.hdcfa;
            }
            else
            {
                if (channelsCount <= 1)
                {
                    type = global::hdcfb.hdcfh; //byte
                }
                else if (channelsCount == 2)
                {
                    type = global::hdcfb.hdcfi; //short
                }
                else
                {
                    string digType = a.hdcfh("$PDA_Typ");
                    if (digType.Equals("r3_bool"))
                        type = ParseDataType(digType); //r3_bool;
                    else
                        type = global::hdcfb.hdcfi; //short
                }
            }
        }
        else if (a.Text)
        {
            type = channelsCount < 3 ? global::hdcfb.hdcfp : global::hdcfb.hdcfq; //text256 or equi text
        }
        else
        {
            type = ParseDataType(a.hdcfh("$PDA_Typ"));
        }
        return type;
    }

    /// <summary>
    /// Every char below a space becomes a space, so "a\tb" becomes "a b". The builder is created
    /// only at the first such char, copying the prefix before it. A string without control
    /// characters is returned as the same instance.
    /// </summary>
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
            if (c < ' ')
            {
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

    public static HdSegmentText hdcfn(this QualeliaFileChannelReader a, bool isDigital)
    {
        var name = ReplaceControlCharacters(a.Name);
        var c1 = ReplaceControlCharacters(a.Comment1);
        var c2 = ReplaceControlCharacters(a.Comment2);
        //unit is handled differently for digital channels
        string unit = isDigital ? string.Empty : ReplaceControlCharacters(a.Unit);
        return new HdSegmentText(name, c1, c2, unit);
    }

    /// <summary>
    /// Returns true only when both fields parse. Digital channels always give false with NaN
    /// outputs. If visualmax fails to parse, TryParse leaves it at 0 while visualmin keeps its
    /// parsed value.
    /// </summary>
    public static bool hdcfo(this QualeliaFileChannelReader a, out double visualmin, out double visualmax)
    {
        visualmin = double.NaN;
        visualmax = double.NaN;
        if (!a.Digital)
        {
            string hh = a.hdcfh("visualmin");
            // visualmin and visualmax are parsed with the invariant culture, like the minscale and
            // maxscale values.
            if (!string.IsNullOrEmpty(hh) && double.TryParse(hh, NumberStyles.Float, CultureInfo.InvariantCulture, out visualmin))
                if (!string.IsNullOrEmpty(hh) && double.TryParse(a.hdcfh("visualmax"), NumberStyles.Float, CultureInfo.InvariantCulture, out visualmax))
                    return true;
        }
        return false;
    }

    /// <summary>
    /// Both fields use the invariant culture. Max is read only after min parses, and true requires
    /// both.
    /// </summary>
    private static bool TryGetScale(QualeliaFileChannelReader a, out double min, out double max, string suffix = "")
    {
        min = max = double.NaN;
        string hh = a.hdcfh("minscale" + suffix);
        if (!string.IsNullOrEmpty(hh))
        {
            if (double.TryParse(hh, NumberStyles.Float, CultureInfo.InvariantCulture, out min))
            {
                hh = a.hdcfh("maxscale" + suffix);
                if (!string.IsNullOrEmpty(hh) && double.TryParse(hh, NumberStyles.Float, CultureInfo.InvariantCulture, out max))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps the type's full integer range linearly onto [min, max]. For int16 with minscale -10 and
    /// maxscale 10: mult = 20 / 65535 ≈ 0.000305 and offset = -10 + 32768 * mult ≈ 0.000153, so raw
    /// -32768 gives -10 and 32767 gives 10. On false, mult and offset stay 1 and 0.
    /// </summary>
    public static bool hdcfq(this QualeliaFileChannelReader a, global::hdcfb b, out double mult, out double offset)
    {
        //lets compute mult and offset from 1b values
        mult = 1.0;
        offset = 0.0;
        if (!scaledTypes.Contains(b))
            return false;

        double min, max;
        if (!TryGetScale(a, out min, out max)) //TD-99484
            return false;

        double vymin, vymax;
        switch (b)
        {
            case global::hdcfb.hdcfb:
            case global::hdcfb.hdcfj:
            case global::hdcfb.hdcfs:
                vymin = -32768;
                vymax = 32767;
                break;
            case global::hdcfb.hdcfd:
            case global::hdcfb.hdcfl:
            case global::hdcfb.hdcfu:
                vymin = -2147483648;
                vymax = 2147483647;
                break;
            case global::hdcfb.hdcfe:
            case global::hdcfb.hdcfm:
                vymin = -9223372036854775808;
                vymax = 9223372036854775807;
                break;
            default:
                vymin = 0;
                vymax = 0;
                break;
        }
        if (vymin != 0 && vymax != 0)
        {
            mult = (max - min) / (vymax - vymin);
            offset = min - mult * vymin;
            return true;
        }
        return false;
    }

    /// <summary>
    /// m0/o0 receive "minscale"/"maxscale" and m1/o1 receive "minscale2"/"maxscale2"; true only if
    /// both pairs parse. When the first pair fails, the second is not read and stays NaN.
    /// </summary>
    public static bool hdcfr(this QualeliaFileChannelReader a, global::hdcfb b, out double m0, out double o0, out double m1, out double o1)
    {
        m0 = m1 = double.NaN;
        o0 = o1 = double.NaN;
        if (dualScaleTypes.Contains(b))
            if (TryGetScale(a, out m0, out o0))
                if (TryGetScale(a, out m1, out o1, "2"))
                    return true;
        return false;
    }
}
