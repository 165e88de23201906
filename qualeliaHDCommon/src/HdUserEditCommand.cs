/*
 * Serializable request pairing a user with an integer mode; the constructor sets only those two,
 * leaving Password null until assigned.
 */
using System;
using System.Runtime.Serialization;

using qualelia.Utility;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdUserEditCommand
    {
        [DataMember]
        public int Mode;

        [DataMember]
        public HdUser User;

        [DataMember]
        public string Password;


        public HdUserEditCommand(Int32 mode, HdUser user)
        {
            Mode = mode;
            User = user;
        }
    }
}
