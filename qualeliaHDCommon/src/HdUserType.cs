/*
 * Defines a fixed set of named user-type instances, each wrapping an integer index of 0, 1, 2, 4
 * or 8, and provides a cast from int and a ToString that maps the index back to a name.
 */
using System;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdUserType : Enumeration
    {
        public static HdUserType Unknown = new HdUserType(0);
        public static HdUserType PdaServer = new HdUserType(1);
        public static HdUserType PdaClient = new HdUserType(2);
        public static HdUserType Analyzer = new HdUserType(4);
        public static HdUserType Info = new HdUserType(8);


        private HdUserType(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Any int is accepted, including values with no named instance, and each cast creates a
        /// new object instead of returning one of the static fields.
        /// </summary>
        public static explicit operator HdUserType(int index)
        {
            return new HdUserType(index);
        }

        public override String ToString()
        {
            // Any index without a case, such as 0 or 3, returns "Unknown".
            switch (index)
            {
                case 1: return "PdaServer";
                case 2: return "PdaClient";
                case 4: return "Analyzer";
                default: return "Unknown";
            }
        }
    }
}
