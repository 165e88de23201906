/*
 * Extension methods on the Qualelia file and channel readers that turn string header fields into
 * typed values: clock divider, UTC start and end times, type codes, segment text, visual range and
 * linear scaling. Header lookups go through overloads that swallow exceptions, so a missing or
 * failing field gives a default instead of an error. Type resolution maps the typ or $PDA_Typ
 * header through stringToType. Scaling then uses that resolved type to choose a raw integer range,
 * whose ends it maps onto the minscale/maxscale header values.
 */
using qualelia.nordaVo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

internal static class DatFileExtensions
{
    #region Access to internal values of QualeliaFile
    public static int GetFileVersion(this QualeliaFileReader fileReader)
    {
        // Invokes the reader's non-public GetFileVersion through reflection with no arguments and
        // unboxes the result to int.
        return (int)fileReader.GetType().GetMethod("GetFileVersion", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fileReader, new object[0]);
    }
    /// <summary>
    /// Return header field of a .dat file.
    /// </summary>
    /// <param name="self"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    public static String Header(this QualeliaFileReader self, string field)
    {
        // Any exception while reading InfoFields is swallowed, so an absent field and a failing
        // lookup both give String.Empty.
        try
        {
            String output;
            if (self.InfoFields.TryGetValue(field, out output))
            {
                return output;
            }
        }
        catch
        {
        }
        return String.Empty;
    }
    public static int ClockDivider(this QualeliaFileReader file)
    {
        double val;
        int iRes = 10000;
        // The default 10000 applies when clk is missing or unparsable. Otherwise the value is
        // multiplied by 1e7 and rounded: clk "0.001" gives 10000, the same as the default.
        if (Double.TryParse(file.Header("clk"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val))
            iRes = (int)Math.Round(val * 1e7);
        return iRes;
    }


    /// <summary>
    /// Local or Unspecified times with a parsable offset have the offset subtracted in ticks and
    /// are marked Utc: 12:00 with "+02:00" gives 10:00 UTC, and "-02:00" gives 14:00. Every other
    /// case goes to ToUniversalTime, which leaves Utc values unchanged and treats Unspecified as
    /// local.
    /// </summary>
    public static DateTime UtcStart(DateTime start, string utcOffset)
    {
        if (start.Kind == DateTimeKind.Local || start.Kind == DateTimeKind.Unspecified)
        {
            if (!string.IsNullOrEmpty(utcOffset))
            {
                // TimeSpan.TryParse accepts a leading '-' but not '+', so '+' is stripped.
                utcOffset = utcOffset.Replace("+", "");
                TimeSpan ts;
                if (TimeSpan.TryParse(utcOffset, out ts))
                {
                    //apply UTC offset
                    DateTime utc = new DateTime(start.Ticks - ts.Ticks, DateTimeKind.Utc);
                    return utc;
                }
            }
        }

        //fallback if parsing of utc offset failed
        return start.ToUniversalTime();
    }

    /// <summary>
    /// Adds round(dateTime × 1e7) × divider ticks. For example, "1.5" with divider "1" adds
    /// 15,000,000 ticks, which is 1.5 s. If either string fails to parse, start is not shifted.
    /// </summary>
    public static DateTime ShiftTime(DateTime start, string dateTime, string divider)
    {
        double dt;
        if (Double.TryParse(dateTime, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dt))
        {
            long offset = (long)Math.Round(dt * 1e7);
            int d;
            if (Int32.TryParse(divider, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                if (d == 1000000000) // means endtime not set, no valid file
                    throw new Exception("DAT file not finished (yet)");
                // The long product is unchecked; the DateTime constructor throws if the resulting
                // ticks fall outside its range.
                start = new DateTime(start.Ticks + offset * d, start.Kind);
            }
        }
        return start.ToUniversalTime();
    }

    /// <summary>
    /// Dat start time with uniformed utcoffset 
    /// </summary>
    public static DateTime StartTimeWithOffset(this QualeliaFileReader file)
    {
        DateTime start = file.StartTime;
        
        // Start and end times read the same offset header and go through UtcStart, so both land on
        // one UTC basis.
        string utcOffset = file.Header("$PDA_UtcOffset");

        return UtcStart(start, utcOffset);
    }
    
    public static DateTime EndTimeWithOffset(this QualeliaFileReader file)
    {
        DateTime start = file.EndTime;
            
        string utcOffset = file.Header("$PDA_UtcOffset");

        return UtcStart(start, utcOffset);
    }

    public static bool HasHeader(this QualeliaFileChannelReader channelIn, string field)
    {
        try
        {
            return channelIn.InfoFields.ContainsKey(field);
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Return data header field of a particular channel.
    /// $PDA_Typ
    /// </summary>
    /// <param name="channelIn"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    public static string Header(this QualeliaFileChannelReader channelIn, string field)
    {
        try
        {
            string output;
            if (channelIn.InfoFields.TryGetValue(field, out output))
            {
                return output;
            }
        }
        catch
        {
        }
        return String.Empty;
    }

    /// <summary>
    /// Return data header field of a particular channel, if contained.
    /// </summary>
    /// <param name="channelIn"></param>
    /// <param name="field"></param>
    /// <param name="output"></param>
    /// <returns></returns>
    public static bool Header(this QualeliaFileChannelReader channelIn, string field, out string output)
    {
        // Preset so the out parameter is assigned even when InfoFields throws before TryGetValue
        // runs.
        output = null;
        try
        {
            return channelIn.InfoFields.TryGetValue(field, out output);
        }
        catch
        {
        }
        return false;
    }
    #endregion UtilityMethods

    #region Type extensions
    
    /// <summary>
    /// The only types for which the four-argument Scaling computes a scale and offset.
    /// </summary>
    static HashSet<hdcfb> Scaled = new HashSet<hdcfb>()
    {
        hdcfb.hdcfao, hdcfb.hdcfaq, hdcfb.hdcfaw, hdcfb.hdcfay, hdcfb.hdcfbf, hdcfb.hdcfbh
    };
    /// <summary>
    /// Types for which the two-range Scaling reads both minscale/maxscale and minscale2/maxscale2.
    /// </summary>
    static HashSet<hdcfb> ScaledTriplicated = new HashSet<hdcfb>()
    {
        hdcfb.hdcfap, hdcfb.hdcfax, hdcfb.hdcfbg
    };

    /// <summary>
    /// The default comparer is ordinal and case-sensitive. The nr_ and ne_ prefixes share codes,
    /// e.g. "nr_int16" and "ne_int16" both map to hdcfao.
    /// </summary>
    static Dictionary<string,hdcfb> stringToType = new Dictionary<string, hdcfb>()
    {
        { "int16",                   hdcfb.hdcfaw },
        { "int16dualscale",          hdcfb.hdcfax },
        { "int32",                   hdcfb.hdcfay },
        { "int64",                   hdcfb.hdcfaz },
        { "real",                    hdcfb.hdcfba },
        { "double",                  hdcfb.hdcfbb },
        { "nr_int16",                hdcfb.hdcfao },
        { "nr_int16dualscale",       hdcfb.hdcfap },
        { "nr_int32",                hdcfb.hdcfaq },
        { "nr_int64",                hdcfb.hdcfar },
        { "nr_real",                 hdcfb.hdcfas },
        { "nr_double",               hdcfb.hdcfat },
        { "text",                    hdcfb.hdcfbc },
        
        { "ne_bool",                 hdcfb.hdcfan },
        { "ne_int16",                hdcfb.hdcfao },
        { "ne_int16dualscale",       hdcfb.hdcfap },
        { "ne_int32",                hdcfb.hdcfaq },
        { "ne_real",                 hdcfb.hdcfas },
        { "ne_double",               hdcfb.hdcfat },

        { "r3_bool",                 hdcfb.hdcfbe },
        { "r3_int16",                hdcfb.hdcfbf },
        { "r3_int16dualscale",       hdcfb.hdcfbg },
        { "r3_int32",                hdcfb.hdcfbh },
        { "r3_real",                 hdcfb.hdcfbi },
        { "r3_double",               hdcfb.hdcfbj },
    };

    /// <summary>
    /// Null or empty input gives hdcfbk, while an unknown non-empty string gives hdcfbl, so a
    /// missing header can be told apart from an unknown type.
    /// </summary>
    static hdcfb GetTypeXfromDataType(String type)
    {
        hdcfb typ = hdcfb.hdcfbk;
        if (String.IsNullOrEmpty(type))
        {
            return hdcfb.hdcfbk;
        }

        if (! stringToType.TryGetValue(type, out typ))
        {
            typ = hdcfb.hdcfbl;
        }

        return typ;
    }

    /// <summary>
    /// Convert something to DataTypeX.
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public static hdcfb GetDataType(this QualeliaFileReader self)
    {
        var im = self.Header("typ");
        return GetTypeXfromDataType(im);
    }

    /// <summary>
    /// Priority: a digchannel header wins over the Text flag, which wins over the $PDA_Typ lookup.
    /// For digital channels, non-equidistant data gives hdcfan, dataType ≤ 1 gives hdcfau and 2
    /// gives hdcfav. Larger values give the r3_bool mapping only when $PDA_Typ is exactly
    /// "r3_bool", and hdcfav otherwise.
    /// </summary>
    public static hdcfb GetDataType(this QualeliaFileChannelReader self, int dataType)
    {
        if (self.HasHeader("digchannel"))
        {
            if (self.NonEquidistant)
                return hdcfb.hdcfan;
            else if (dataType <= 1) // r3_bool || ne_bool
                return hdcfb.hdcfau;
            else if (dataType == 2) // r3_int16
                return hdcfb.hdcfav;
            else
            {
                string digLength = self.Header("$PDA_Typ");
                if (digLength.Equals("r3_bool"))
                    return GetTypeXfromDataType(digLength);
                return hdcfb.hdcfav;
            }
        }
        else if (self.Text)
        {
            // Text channels split at 3: values below give hdcfbc, 3 and above give hdcfbd.
            if (dataType < 3)
                return hdcfb.hdcfbc;
            else
                return hdcfb.hdcfbd;
        }
        else
        {
            var im = self.Header("$PDA_Typ");
            return GetTypeXfromDataType(im);
        }
    }
    #endregion

    #region Name/String/Range
    /// <summary>
    /// Replaces every character below U+0020 with a space, so "A\tB" becomes "A B". The builder is
    /// created only at the first such character and copies the prefix before it. A string with no
    /// such characters comes back as the same instance; null and empty pass through.
    /// </summary>
    private static String ReplaceControlChars(string value)
    {
        #pragma warning disable S1121 // Assignments should not be made from within sub-expressions
        if (value == null || value.Length == 0)
            return value;
        StringBuilder sb = null;
        for (int i = 0; i < value.Length; i++)
            if (value[i] < ' ')
            {
                if (sb == null)
                {
                    sb = new StringBuilder();
                    sb.Append(value, 0, i);
                }
                sb.Append(' ');
            }
            else if (sb != null)
                sb.Append(value[i]);
        if (sb != null)
            return sb.ToString();
        else
            return value;
        #pragma warning restore S1121 // Assignments should not be made from within sub-expressions
    }

    public static qualelia.HD.Common.HdSegmentText GetSegmentText(this QualeliaFileChannelReader self, bool ignoreUnit)
    {
        var name = ReplaceControlChars(self.Name);
        var c1 = ReplaceControlChars(self.Comment1);
        var c2 = ReplaceControlChars(self.Comment2);
        // ignoreUnit replaces the unit with an empty string.
        var unit = ignoreUnit ? "" : ReplaceControlChars(self.Unit);
        return new qualelia.HD.Common.HdSegmentText(name, c1, c2, unit);
    }
    #endregion
   
    #region Max/Min
    public static bool VisualRange(this QualeliaFileChannelReader self, out double min, out double max)
    {
        // On a false return the outputs are not dependable: a failed TryParse writes 0 into its
        // output, and digital channels keep NaN.
        min = max = double.NaN;
        if (self.Digital)
            return false;

        var visualMin = self.Header("visualmin");
        // Parses with the invariant culture, like ScaleRange.
        if (!String.IsNullOrEmpty(visualMin) && double.TryParse(visualMin, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out min))
        {
            var visualMax = self.Header("visualmax");
            if (!String.IsNullOrEmpty(visualMin) && double.TryParse(visualMax, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out max))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Tag "" reads minscale/maxscale and tag "2" reads minscale2/maxscale2. Both must be non-empty
    /// and parse with the invariant culture. On false, an output may hold NaN, a parsed value or 0
    /// from a failed TryParse.
    /// </summary>
    static bool ScaleRange(QualeliaFileChannelReader self, out double emin, out double emax, string tag = "")
    {
        emin = emax = double.NaN;

        string pos = self.Header("minscale" + tag);
        if (!String.IsNullOrEmpty(pos) && Double.TryParse(pos, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out emin))
        {
            pos = self.Header("maxscale" + tag);
            if (!String.IsNullOrEmpty(pos) && Double.TryParse(pos, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out emax))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps the type's raw integer range linearly onto [emin, emax]. For hdcfaw with minscale 0 and
    /// maxscale 65535: scale = 65535/65535 = 1 and offset = 0 − 1·(−32768) = 32768. Raw −32768 then
    /// reads 0 and 32767 reads 65535. On false, scale stays 1 and offset 0.
    /// </summary>
    public static bool Scaling(this QualeliaFileChannelReader self, hdcfb type, out double scale, out double offset)
    {
        scale = 1.0;
        offset = 0.0;

        if (Scaled.Contains(type) && ScaleRange(self,out double emin, out double emax))
        {
            double min, max;
            switch (type)
            {
                case hdcfb.hdcfao:
                case hdcfb.hdcfaw:
                case hdcfb.hdcfbf:
                    min = -32768; max = 32767;
                    break;
                case hdcfb.hdcfaq:
                case hdcfb.hdcfay:
                case hdcfb.hdcfbh:
                    min = -2147483648; max = 2147483647;
                    break;
                default:
                    if (type == hdcfb.hdcfar || type == hdcfb.hdcfaz)
                    {
                        min = -9223372036854775808; max = 9223372036854775807;
                    } else
                    {
                        min = max = 0;
                    }
                    break;
            }
            if (min != 0 && max != 0)
            {
                scale = (emax - emin) / ((double)max - (double)min);
                offset = emin - scale * min;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// No scale is computed here: scale1/offset1 receive the parsed minscale/maxscale, and
    /// scale2/offset2 receive minscale2/maxscale2. The &amp;&amp; chain stops at the first failure,
    /// leaving later outputs NaN.
    /// </summary>
    public static bool Scaling(this QualeliaFileChannelReader self, hdcfb type, out double scale1, out double offset1, out double scale2, out double offset2)
    {
        scale1 = scale2 = double.NaN;
        offset1 = offset2 = double.NaN;
        return ScaledTriplicated.Contains(type) &&
            ScaleRange(self, out scale1, out offset1) &&
            ScaleRange(self, out scale2, out offset2, "2");
    }
    #endregion
}
