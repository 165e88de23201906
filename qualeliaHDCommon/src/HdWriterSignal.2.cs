/*
 * Abstract signal keyed by a string id that stores integer link lists and string info lists per
 * key in two serialized dictionaries, exposed to the InfoFieldMap base through sealed overrides.
 * Equality needs equal ids before deferring to the base comparison, and hashing uses only the id,
 * so equal signals hash alike.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public abstract class HdWriterSignal : InfoFieldMap, IEquatable<HdWriterSignal>
    {
        [DataMember]
        private string id;

        [DataMember]
        private Dictionary<string, List<int>> linkedFields;

        [DataMember]
        private Dictionary<string, List<string>> infoFields;

        public static readonly string[] KnownLinkedKeys = new string[] { "MOD", "GRP", "2D" };
        public static readonly string[] KnownInfoKeys = new string[] {"GRPOS", "VISMIN", "VISMAX", "MOD_T", "SUBMOD", "SUBMOD_T", "2DPOS" };

        public abstract LogicalType TypeLogical { get; }

        protected HdWriterSignal(string id)
        {
            // A null id becomes empty, so GetHashCode and ToString never see null, and IsValid
            // reports such a signal as invalid.
            this.id = id ?? "";
            this.linkedFields = new Dictionary<string, List<int>>();
            this.infoFields = new Dictionary<string, List<string>>();
        }

        public string Id => id;

        public virtual bool IsValid()
        {
                return !String.IsNullOrEmpty(id);
        }

        protected sealed override Dictionary<string, List<string>> InfoFields => infoFields;

        protected sealed override Dictionary<string, List<int>> LinkedFields => linkedFields;

        public override int GetHashCode()
        {
                return id.GetHashCode();
        }


        public override string ToString()
        {
            return id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as HdWriterSignal);
        }

        public virtual bool Equals(HdWriterSignal other)
        {
            // A null argument, including a non-HdWriterSignal passed through Equals(object),
            // returns false, and differing ids return false before the base comparison runs.
            if (other == null || other.id != id)
                return false;
            return base.Equals(other);
        }
    }
}
