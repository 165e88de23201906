/*
 * Keeps two multi-value maps per object, string info values and integer linked values, both under
 * string keys, with storage supplied by subclasses through two abstract dictionaries. Add methods
 * append to a key's list, so a key may hold several values, and set and get methods address one
 * value by key and index. Numbers are stored as invariant-culture text and parsed back the same
 * way, so they round-trip independently of the current culture. Equality compares both maps key by
 * key and element by element.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System;

namespace qualelia.HD.Common
{
    [DataContract]
    public abstract class InfoFieldMap : IEquatable<InfoFieldMap>
    {
        #region additional info

        /// <summary>
        /// Storage for linked values; every linked method reads and writes this dictionary
        /// directly.
        /// </summary>
        protected abstract Dictionary<string, List<int>> LinkedFields {get;}
        
        /// <summary>
        /// List of all Keys in InfoFields
        /// </summary>
        public string[] InfoKeys
        {
            // Returns a snapshot array, so keys added later do not show up in it.
            get
            {
                // Create a new array
                string[] newKeys = new string[InfoFields.Keys.Count];
                InfoFields.Keys.CopyTo(newKeys, 0);
                return newKeys;
            }
        }
        
        /// <summary>
        /// Storage for info values; each key maps to its values in insertion order.
        /// </summary>
        protected abstract Dictionary<string, List<string>> InfoFields { get; }

        /// <summary>
        /// Add an string info field
        /// </summary>
        /// <param name="key">self defined key, doesn't have to be unique</param>
        /// <param name="value">value</param>
        public void AddInfoField(string key, string value)
        {
            // The first value for a key creates its list with capacity 2; later values are
            // appended, so duplicate values are kept.
            List<string> vals = null;
            InfoFields.TryGetValue(key, out vals);

            if (vals == null)
            {
                vals = new List<string>(2);
                InfoFields.Add(key, vals);
            }
            vals.Add(value);
        }

        public void AddInfoField(string key, double value)
        {
            // Invariant culture keeps the decimal point, e.g. 1.5 is stored as "1.5" on any
            // locale, matching the parse in the double TryGetInfoField.
            AddInfoField(key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Only replaces an existing slot: a missing key or an index equal to or above the count
        /// returns false and adds nothing.
        /// </summary>
        public bool TrySetInfoField(string key, int index, string value)
        {
            List<string> vals = null;
            InfoFields.TryGetValue(key, out vals);

            if (vals != null && index < vals.Count)
            {
                vals[index] = value;
                return true;
            }
            return false;
        }

        public bool TrySetInfoField(string key, int index, double value)
        {
            return TrySetInfoField(key, index, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Retrieves an string info field
        /// </summary>
        /// <param name="key">self defined key</param>
        /// <returns>the fields or null</returns>
        public List<string> GetInfoFields(string key)
        {
            // Returns the stored list itself, so changes made through it change the map; null when
            // the key is absent.
            List<string> vals = null;
            InfoFields.TryGetValue(key, out vals);
            return vals;
        }

        public bool TryGetInfoField(string key, int index, out string value)
        {
            value = null;

            List<string> vals;
            if (InfoFields.TryGetValue(key, out vals) && index < vals.Count)
            {
                value = vals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false both when the slot is missing and when its text is not a float, leaving
        /// value at 0 in either case.
        /// </summary>
        public bool TryGetInfoField(string key, int index, out double value)
        {
            value = 0;
            string str;
            if (!TryGetInfoField(key, index, out str))
                return false;

            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return false;

            return true;
        }

        public void RemoveInfoFields(string key)
        {
            InfoFields.Remove(key);
        }

        /// <summary>
        /// Clearing first means a null argument empties the map; each list is copied, so later
        /// changes to the source do not reach this map.
        /// </summary>
        public void CopyInfoFields(Dictionary<string,List<string>> other)
        {
            InfoFields.Clear();
            if (other != null)
            {
                foreach (var kvp in other)
                {
                    InfoFields[kvp.Key] = new List<string>(kvp.Value);
                }
            }
        }

        #endregion

        #region linked channel

        /// <summary>
        /// List of all known linking types
        /// </summary>
        public string[] LinkedKeys 
        { 
            get
            {
                string[] newKeys = new string[LinkedFields.Keys.Count];
                LinkedFields.Keys.CopyTo(newKeys, 0);
                return newKeys;
            }
        }

        /// <summary>
        /// Adds a link to an analysis waveform source channel.
        /// </summary>
        /// <param name="key">The key. There may be multiple values for the same key. See <see cref="LengthWriterSignal.KnownLinkedKeys" />.</param>
        /// <param name="value">ziChannel index linking this analysis signal with.</param>
        public void AddLinkedField(string key, int value)
        {
            // Appends like AddInfoField, creating a list of capacity 2 on the first value for a
            // key.
            List<int> vals = null;
            LinkedFields.TryGetValue(key, out vals);

            if (vals == null)
            {
                vals = new List<int>(2);
                LinkedFields.Add(key, vals);
            }
            vals.Add(value);
        }

        /// <summary>
        /// Gets a list of linked ziChannels.
        /// </summary>
        /// <param name="key">The key, see <see cref="LengthWriterSignal.KnownLinkedKeys" />.</param>
        /// <returns>The index of the linked waveform channel</returns>
        public List<int> GetLinkedField(string key)
        {
            // Returns the stored list itself or null, as GetInfoFields does.
            List<int> vals = null;
            LinkedFields.TryGetValue(key, out vals);
            return vals;
        }

        public void RemoveLinkedField(string key)
        {
            LinkedFields.Remove(key);
        }

        /// <summary>
        /// Replaces all links with copies of the source lists; null leaves the map empty.
        /// </summary>
        public void CopyLinkedFields(Dictionary<string, List<int>> other)
        {
            LinkedFields.Clear();
            if (other != null)
            {
                foreach (var kvp in other)
                {
                    LinkedFields[kvp.Key] = new List<int>(kvp.Value);
                }
            }
        }

        #endregion


        #region implement IEqutable

        /// <summary>
        /// Equal counts plus every key of this map being found in the other means both key sets
        /// match; values then compare in order, so lists holding the same values in a different
        /// order are unequal.
        /// </summary>
        public bool Equals(InfoFieldMap other)
        {
            if (InfoFields.Count != other.InfoFields.Count || LinkedFields.Count != other.LinkedFields.Count)
                return false;

            foreach (KeyValuePair<string, List<string>> pair in InfoFields)
            {
                if (!other.InfoFields.ContainsKey(pair.Key))
                    return false;
                var val2 = other.InfoFields[pair.Key];
                if (pair.Value.Count != val2.Count)
                    return false;
                for (int i = 0; i < pair.Value.Count; i++)
                     if (pair.Value[i] != val2[i])
                         return false;
            }

            foreach (KeyValuePair<string, List<int>> pair in LinkedFields)
            {
                if (!other.LinkedFields.ContainsKey(pair.Key))
                    return false;
                var val2 = other.LinkedFields[pair.Key];
                if (pair.Value.Count != val2.Count)
                    return false;
                for (int i = 0; i < pair.Value.Count; i++)
                    if (pair.Value[i] != val2[i])
                        return false;
            }

            return true;
        }
        #endregion
    }
}
