/*
 * Stores a selection of signal ids grouped by store name and copies, compares and persists it in
 * the query's XML format. IdsPerStore maps each store to an ordered list of ids. LoadFromXml reads
 * back the Store/Id layout that SaveToXml writes, and also accepts the alternative "MultiEvent"
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.Serialization;

namespace qualelia.HD.Common.Query
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.MultiExpression")]
    public class MultiExpression : IEquatable<MultiExpression>
    {
        [DataMember]
        public Dictionary<string, List<string>> IdsPerStore;

        public MultiExpression()
        {
            IdsPerStore = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Each store gets a new list, so changing the copy's id lists does not affect this
        /// instance.
        /// </summary>
        public MultiExpression Clone()
        {
            MultiExpression other = new MultiExpression();
            foreach (var store in IdsPerStore)
            {
                var copied = new List<string>(store.Value);
                other.IdsPerStore.Add(store.Key, copied);
            }
            return other;
        }

        /// <summary>
        /// Store order does not matter, but within a store the ids must match in the same order.
        /// For example, [a, b] and [b, a] are not equal.
        /// </summary>
        public bool Equals(MultiExpression other)
        {
            if (other == null || IdsPerStore.Count != other.IdsPerStore.Count)
                return false;
            foreach(var pair in IdsPerStore)
            {
                if (!other.IdsPerStore.TryGetValue(pair.Key, out var compareWith))
                    return false;
                if (pair.Value.Count != compareWith.Count)
                    return false;
                for(int i = 0; i < compareWith.Count;++i)
                {
                    if (pair.Value[i] != compareWith[i])
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one Store element per dictionary entry, with the store name in the Name attribute
        /// and one Id child per id, in list order.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("MultiSignal");
            }
            foreach (var store in IdsPerStore)
            {
                xmlOut.WriteStartElement("Store");
                xmlOut.WriteStartAttribute("Name");
                xmlOut.WriteString(store.Key);
                xmlOut.WriteEndAttribute();
                store.Value.ForEach(s => XmlHelper.AddElement(xmlOut, "Id", s));
                xmlOut.WriteEndElement();
            }
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        public static MultiExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            XmlNode configNode = null;
            if (outerTag)
            {
                configNode = xmlIn["MultiSignal"];
                //allow for backward compatibility!
                if (configNode == null)
                {
                    configNode = xmlIn["MultiEvent"];
                }
            }
            else
            {
                configNode = xmlIn;
            }
            // Returns null rather than an empty object when neither tag is present; callers
            // must check for null.
            if (configNode == null) 
                return null; //This is not a MultiSignal
            MultiExpression expr = new MultiExpression();
            // Every Store element must carry a Name attribute. A store name that appears twice
            // makes Dictionary.Add throw.
            foreach (XmlNode child in configNode.SelectNodes("child::Store"))
            {
                List<string> ids = new List<string>();
                string storeName = child.Attributes["Name"].Value;
                foreach (XmlNode idNode in child.SelectNodes("child::Id"))
                {
                    ids.Add(idNode.InnerText);
                }
                expr.IdsPerStore.Add(storeName, ids);
            }
            return expr;
        }

    }
}
