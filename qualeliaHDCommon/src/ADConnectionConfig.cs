/*
 * Holds the connection settings (a connected-domain flag, a global-catalog flag, a domain, a user
 * and a password) in a data contract for serialization. The password is stored and serialized only
 * in its transformed form, and the Password property converts it in each direction.
 */
using qualelia.HD.Core;
using qualelia.SqlDialect.Configuration;
using qualelia.User;
using System.Runtime.Serialization;
using qualelia.HD.Common;
using System.Security.AccessControl;

namespace qualelia.HD.Common
{
    [DataContract]
    public class ADConnectionConfig : IADConnectionConfig
    {
        /// <summary>
        /// This is the only serialized member for the password, because Password has no DataMember
        /// attribute; it starts as an empty string.
        /// </summary>
        [DataMember]
        private string encryptedPassword;

        public ADConnectionConfig()
        {
            UseConnectedDomain = true;
            UseGlobalCatalog = false;
            this.Domain = "";
            this.User = "";
            this.encryptedPassword = "";
        }

        [DataMember]
        public bool UseConnectedDomain { get; set; }

        [DataMember]
        public bool UseGlobalCatalog { get; set; }

        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public string User { get; set; }

        public string Password
        {
            get
            {
                // Each read runs the helper's reverse transform on the stored value, so it returns
                // the value that was last set.
                return ObfuscateHelper.Deobfuscate(encryptedPassword);
            }
            set
            {
                encryptedPassword = ObfuscateHelper.Obfuscate(value);
            }
        }        
    }
}
