/*
 * Describes an Active Directory user or group for clients, keeping domain, name and SID. The
 * inherited UserName is rebuilt from domain and name through ADHelper whenever either is set.
 * Ordering puts users before groups when both sides are AD entries and otherwise defers to the
 * base comparison.
 */
using System;

using System.Runtime.Serialization;
using qualelia.Utility;

namespace qualelia.HD.Common
{
    [DataContract]
    public class PdaClientADUser : PdaClientUser
    {
        [DataMember]
        private string domain;
        [DataMember]
        private string name;
        [DataMember]
        public string Sid;
        [DataMember]
        public bool IsGroup;

        public PdaClientADUser(string domain, string name, string sid, bool bIsGroup):
            base(name)
        {
        	// Domain is assigned before Name, so the second rebuild of UserName sees both values.
        	Domain = domain;
            Name = name;
            Sid = sid;
        	IsGroup = bIsGroup;
        }

        public string Name
        {
            set
            {
                name = value;
                UpdateFullName();
            }

            get
            {
                return name;
            }
        }

        public string Domain
        {
            set
            {
                domain = value;
                UpdateFullName();
            }

            get
            {
                return domain;
            }
        }

        public override string GetEncodedName()
        {
            return qualelia.User.ADHelper.EncodeName(Domain, Name, Sid);
        }

        void UpdateFullName()
        {
            UserName = qualelia.User.ADHelper.CreateADName(Domain, Name);
        }

        public override int CompareTo(HdUser other)
        {
            // Only another AD entry can be ordered by the group flag; any other HdUser, or an AD
            // entry of the same kind, uses the base ordering.
            PdaClientADUser adUser = other as PdaClientADUser;
            if (adUser != null)
            {
                // compare group bool => user(false) < group(true)
                if (IsGroup != adUser.IsGroup)
                {
                    if (!IsGroup)
                        return -1;
                    else
                        return 1;
                }
                else
                {
                    return base.CompareTo(other);
                }
            }
            else
            {
                return base.CompareTo(other);
            }
        }
    }

}
