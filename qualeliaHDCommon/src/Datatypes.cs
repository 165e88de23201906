/*
 * Carries license data and connection-state values between parts of the program as data contracts.
 * HdLicenseInfo holds the raw license fields and computes its date and flag properties from them
 * on each read, counting day fields from one fixed local-time epoch. HdConnectionStatus offers
 * four named instances built from integer indices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdLicenseInfo
    {
        [DataMember]
        public string DongleVersion;
        [DataMember]
        public string HwId;
        [DataMember]
        public string HwType;
        [DataMember]
        public string SerialNo;
        [DataMember]
        public string IdLicense;
        [DataMember]
        public string IdCustomer;
        [DataMember]
        public int EupDays;
        [DataMember]
        public int EupGraceDays;
        [DataMember]
        public bool EupGraceReg;
        [DataMember]
        public int EupBuildDays;
        [DataMember]
        public int DaysRemaining;
        [DataMember]
        public int DemoDaysRemaining;
        [DataMember]
        public Dictionary<string, int> Options;
        [DataMember]
        public Dictionary<string, int> DemoOptions;

        public HdLicenseInfo()
        {
        }

        /// <summary>
        /// A null Options yields false because the lifted comparison null &gt; 0 is false; an empty
        /// dictionary also yields false.
        /// </summary>
        public bool IsValid()
        {
            return Options?.Count > 0;
        }

        /// <summary>
        /// Values of 65535 or more count as outside the region.
        /// </summary>
        public bool InEupRegion => EupDays < ushort.MaxValue;

        /// <summary>
        /// A negative day count gives DateTime.MinValue; otherwise, for example, EupDays 10 gives
        /// ten days after the epoch.
        /// </summary>
        public DateTime EupDate => (EupDays >= 0) ? (new DateTime(2016, 1, 1, 0, 0, 0, DateTimeKind.Local) + TimeSpan.FromDays(EupDays)) : DateTime.MinValue;

        public DateTime EupBuildDate => new DateTime(2016, 1, 1, 0, 0, 0, DateTimeKind.Local) + TimeSpan.FromDays(EupBuildDays);

        /// <summary>
        /// Example: EupDays 100, EupBuildDays 120, EupGraceDays 0 and EupGraceReg true give true,
        /// while EupDays 120 gives false because it is not below EupBuildDays.
        /// </summary>
        public bool EupGraceActive => InEupRegion && EupBuildDays > 0 && EupDays < EupBuildDays && EupGraceDays >= 0 && EupGraceReg;
    }

    [DataContract]
    public class HdConnectionStatus : Enumeration
    {
        private HdConnectionStatus(int index)
        { this.index = index; }
        /// <summary>
        /// Each cast builds a new instance, even for an index that matches one of the static
        /// fields.
        /// </summary>
        public static explicit operator HdConnectionStatus(int index) { return new HdConnectionStatus(index); }

        public static HdConnectionStatus Error = new HdConnectionStatus(0);
        public static HdConnectionStatus Offline = new HdConnectionStatus(1);
        public static HdConnectionStatus NoReadWrite = new HdConnectionStatus(2);
        public static HdConnectionStatus Online = new HdConnectionStatus(3);
    }
}
