/*
 * Represents a data rate as one float of bytes per second and exposes it through paired
 * getter/setter properties for bit and byte units, both decimal (steps of 1000) and binary (steps
 * of 1024). Arithmetic, equality, comparison and hashing all work directly on that stored byte
 * rate. Text output either picks a decimal byte unit from the size of the value or formats in a
 * unit named by a short code, using a number format built from the requested decimals.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public struct Bitrate : IComparable<Bitrate>, IEquatable<Bitrate>
    {
        /// <summary>
        /// This is the only state; every unit property reads and writes this one bytes-per-second
        /// value, so setting Mbps and then reading KBps converts through it.
        /// </summary>
        [DataMember]
        private float bytes;

        public static readonly Bitrate Zero = new Bitrate(0.0f);

        /// <summary>
        /// The argument is bytes per second, not bits: new Bitrate(125) reads back as 1000 bps or 1
        /// Kbps.
        /// </summary>
        public Bitrate(float Bps)
        {
            bytes = Bps;
        }

        #region properties, operators and functions

        public float bps
        { set { bytes = value/8f; } get { return bytes * 8f; } }
        /// <summary>
        /// A kilobit is 1000 bits, which is 125 bytes, so setting Kbps = 8 stores 1000 bytes per
        /// second.
        /// </summary>
        public float Kbps // 1k = 1000 (1024)
        { set { bytes = value * 125f; } get { return bytes / 125f; } }
        /// <summary>
        /// A kibibit is 1024 bits, or 128 bytes, so each binary bit factor is the matching byte
        /// factor divided by 8 (131072 = 1048576 / 8).
        /// </summary>
        public float Kibps  // 1k = 1024 (1024)
        { set { bytes = value * 128f; } get { return bytes / 128f; } }
        public float Mbps
        { set { bytes = value * 125000f; } get { return bytes / 125000f; } }
        public float Mibps
        { set { bytes = value * 131072f; } get { return bytes / 131072f; } }
        public float Gbps
        { set { bytes = value * 125000000f; } get { return bytes / 125000000f; } }
        public float Gibps
        { set { bytes = value * 134217728f; } get { return bytes / 134217728f; } }

        public float Bps  // 1k = 1000 byte (1024 byte)
        { set { bytes = value; } get { return bytes; } }
        public float KBps
        { set { bytes = value * 1000f; } get { return bytes / 1000f; } }
        public float KiBps
        { set { bytes = value * 1024f; } get { return bytes / 1024f; } }
        public float MBps
        { set { bytes = value * 1000000f; } get { return bytes / 1000000f; } }
        public float MiBps
        { set { bytes = value * 1048576f; } get { return bytes / 1048576f; } }
        public float GBps
        { set { bytes = value * 1000000000f; } get { return bytes / 1000000000f; } }
        public float GiBps
        { set { bytes = value * 1073741824f; } get { return bytes / 1073741824f; } }

        public static Bitrate operator +(Bitrate a, Bitrate b)
        {
            return new Bitrate(a.bytes + b.bytes);
        }

        public static Bitrate operator -(Bitrate a, Bitrate b)
        {
            return new Bitrate(a.bytes - b.bytes);
        }

        /// <summary>
        /// Multiplication and division combine the raw bytes-per-second values, and the result is
        /// read through the unit properties as a byte rate again.
        /// </summary>
        public static Bitrate operator *(Bitrate a, Bitrate b)
        {
            return new Bitrate(a.bytes * b.bytes);
        }

        public static Bitrate operator /(Bitrate a, Bitrate b)
        {
            return new Bitrate(a.bytes / b.bytes);
        }

        public static bool operator ==(Bitrate a, Bitrate b)
        {
            return a.bytes == b.bytes;
        }

        public static bool operator !=(Bitrate a, Bitrate b)
        {
            return !(a.bytes == b.bytes);
        }

        public int CompareTo(Bitrate other)
        {
            return this.bytes.CompareTo(other.bytes);
        }

        public bool Equals(Bitrate other)
        {
            return this.bytes.Equals(other.bytes);
        }

        #endregion

        #region string conversion

        public override bool Equals(object obj)
        {
            return obj is Bitrate && Equals((Bitrate)obj);
        }

        public override int GetHashCode()
        {
            return bytes.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Chooses a decimal byte unit by thresholds on the byte rate and formats with up to two
        /// decimals. For example, 2,500,000 bytes per second falls into the MB branch and gives
        /// "2.5 MB/s", with the provider's decimal separator. Negative values take the B branch.
        /// </summary>
        public string ToString(IFormatProvider formatProvider)
        {
            string sOut;
            if (bytes < 1000)
            {
                sOut = ToString(formatProvider, 2, "B");
            }
            else if (bytes < 1000000)
            {
                sOut = ToString(formatProvider, 2, "KB");
            }
            else if (bytes < 1000000000)
            {
                sOut = ToString(formatProvider, 2, "MB");
            }
            else
            {
                sOut = ToString(formatProvider, 2, "GB");
            }
            return sOut;
        }

        public string ToString(IFormatProvider formatProvider, int decimals, string unit, bool forceMetricUnit = false)
        {
            if (Single.IsNaN(bytes))
                return "?";

            // Decimals become optional digits, so 2 gives "0.##": 1.5 prints as 1.5 and 2 prints
            // as 2 with no trailing separator. Zero or negative decimals give "0", a rounded whole
            // number.
            string strFormat = "0";
            if (decimals > 0)
                strFormat += ".";

            decimals = Math.Min(decimals, 12); // limiting decimals to 12 should be enough
            for (int i = 0; i < decimals; i++)
            {
                strFormat += "#";
            }

            // make sure all but the last character are uppercase
            if(unit.Length > 1)
                unit = unit.Substring(0, unit.Length-1).ToUpper() + unit[unit.Length-1];

            // After the normalization above, codes match case-insensitively except for the last
            // letter, which decides bits (b) versus bytes (B). For example, "kib" becomes "KIb"
            // and "KiB" becomes "KIB".
            switch (unit)
            {
                case "b":
                    return bps.ToString(strFormat, formatProvider) + " bps";
                case "Kb":
                    return Kbps.ToString(strFormat, formatProvider) + " Kbps";
                case "Mb":
                    return Mbps.ToString(strFormat, formatProvider) + " Mbps";
                case "Gb":
                    return Gbps.ToString(strFormat, formatProvider) + " Gbps";

                case "KIb":
                    // With forceMetricUnit the value keeps its binary factor but is labelled with
                    // the decimal unit name.
                    return Kibps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " Kbps" : " Kibps");
                case "MIb":
                    return Mibps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " Mbps" : " Mibps");
                case "GIb":
                    return Gibps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " Gbps" : " Gibps");

                case "B":
                    return Bps.ToString(strFormat, formatProvider) + " B/s";
                case "KB":
                    return KBps.ToString(strFormat, formatProvider) + " KB/s";
                case "MB":
                    return MBps.ToString(strFormat, formatProvider) + " MB/s";
                case "GB":
                    return GBps.ToString(strFormat, formatProvider) + " GB/s";

                case "KIB":
                    return KiBps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " KB/s" : " KiB/s");
                case "MIB":
                    return MiBps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " MB/s" : " MiB/s");
                case "GIB":
                    return GiBps.ToString(strFormat, formatProvider) + (forceMetricUnit ? " GB/s" : " GiB/s");
                // Unknown codes fall back to the automatic unit choice, which formats with the
                // current culture rather than the given provider.
                default:
                    return ToString();
            }
        }
        #endregion
    }
}
