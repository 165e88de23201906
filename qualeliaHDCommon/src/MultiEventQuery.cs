using System;
using System.Collections.Generic;
using System.Xml;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Class to store a Multi (event) query.
	/// Stores a list of individual EventQuery's as well as common attributes: time range and name
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public class MultiEventQuery : IEquatable<MultiEventQuery>
	{
		[System.Runtime.Serialization.DataMember]
		public string Name;

        [System.Runtime.Serialization.DataMember]
        public string Group;

        [System.Runtime.Serialization.DataMember]
		public QueryRange Range; //Last 2 weeks

		[System.Runtime.Serialization.DataMember]
		public List<EventQuery> Queries;

		/// <summary>
		/// Constructor that initializes name and group of the multiquery.
		/// Other fields will be initialized to sensible values automatically.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="group"></param>
		public MultiEventQuery(string name, string group)
		{
			Name = name;
			Group = group;
			Queries = new List<EventQuery>();
			// The default range is the last 14 days ending now, measured in whole days; both ends
			// are taken from separate reads of the clock.
			Range = new QueryRange(false, true, new TimeRangeUtc(DateTime.UtcNow.Ticks - TimeSpan.FromDays(14).Ticks, DateTime.UtcNow.Ticks, true), QueryRange.RangeUnit.Days, TimeSpan.FromDays(14));
		}

		public MultiEventQuery Clone()
		{
			var newQuery = new MultiEventQuery(Name, Group);
			// Each EventQuery is cloned so that editing the copy's query list or its entries
			// leaves the source untouched.
			newQuery.Queries = new List<EventQuery>(Queries.Count);
            Queries.ForEach((q) => { newQuery.Queries.Add(q.Clone()); });
			
            // Range is shared with the source rather than cloned, so a QueryRange that is changed
            // in place would affect both queries.
            newQuery.Range = Range;

			return newQuery;
		}

		/// <summary>
		/// Saves this query to the specified XML-tree.
		/// </summary>
		/// <param name="xmlOut">The XML-tree to write the query to.</param>
		/// <param name="outerTag">Specifies whether we should write the opening and closing XML-tags.</param>
		public void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
		{
			if (outerTag)
			{
				xmlOut.WriteStartElement("MultiQuery");
			}
			XmlHelper.AddElement(xmlOut, "Name", Name);
            XmlHelper.AddElement(xmlOut, "Group", Group);
			Range.SaveToXml(xmlOut, true);
			foreach (EventQuery q in Queries)
			{
				q.SaveToXml(xmlOut, true);
			}
			if (outerTag)
			{
				xmlOut.WriteEndElement();
			}
		}
        /// <summary>
		/// Loads this query from the specified XML-tree.
		/// </summary>
		/// <param name="xmlIn">The XML-tree to load the query from.</param>
		/// <param name="outerTag">Specifies whether we should read the query from the opening and closing XML-tags.</param>
		/// <returns>Whether the EventQuery was successfully loaded from the specified XML-tree.</returns>
		public static MultiEventQuery LoadFromXml(XmlNode xmlIn, bool outerTag)
		{
			// Starts from the constructor defaults, so the range is replaced by the stored one and
			// the list only holds loaded queries.
			MultiEventQuery newQuery = new MultiEventQuery("", "");
			if (outerTag)
			{
				// With outerTag the node must contain a MultiQuery child; if it does not, xmlIn
				// becomes null and the reads below fail.
				xmlIn = xmlIn["MultiQuery"];
			}

			newQuery.Name = XmlHelper.LoadElementString(xmlIn, "Name", "");
			newQuery.Group = XmlHelper.LoadElementString(xmlIn, "Group", "");
			newQuery.Range = QueryRange.LoadFromXml(xmlIn, true);

			// Only direct EventQuery children are read, in document order, which is the order
			// SaveToXml writes them in.
			System.Xml.XmlNodeList nl = xmlIn.SelectNodes("child::EventQuery");
			// Queries is always empty here, so the capacity comes out as zero and the list simply
			// grows as entries are added.
			newQuery.Queries.Capacity = Math.Min(newQuery.Queries.Count, nl.Count);
			foreach (XmlNode n in nl)
			{
				newQuery.Queries.Add(EventQuery.LoadFromXml(n, false));
			}

			return newQuery;
		}

        public bool ContainsVariables ()
        {
            foreach (EventQuery q in Queries)
            {
                if (q.Expression != null && q.Expression.ContainsVariables())
                    return true;
            }
            return false;
        }

        public List<EventQuery.VariableExpression> GetVariables()
        {
            List<EventQuery.VariableExpression> vars = new List<EventQuery.VariableExpression>();
            foreach (var q in Queries)
            {
                if (q.Expression != null)
                    q.Expression.AddVariables(vars);
            }
            return vars;
        }

        public void ResolveVariables()
        {
            foreach (EventQuery q in Queries)
            {
                if (q.Expression != null)
                    q.Expression.ResolveVariables();
            }
        }

        /// <summary>
        /// Returns group/name with any / in Group escaped
        /// </summary>
        public string FullName
        {
            get
            {
                // Slashes inside Group are escaped so that the single "/" added below is the only
                // unescaped separator between group and name.
                string group = Escaper.Replace(Group, '/');

                // A blank group yields just the name, with no leading slash.
                if (string.IsNullOrWhiteSpace(group))
                {
                    return Name;
                }
                else
                {
                    return group + "/" + Name;
                }
            }
        }

        #region IEquatable<MultiEventQuery> Members

        public bool Equals(MultiEventQuery other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// The list sizes are compared before the range so that the cheaper checks run first;
        /// queries must match in the same order.
        /// </summary>
        public bool Equals(MultiEventQuery other, bool compareRange)
        {
            if (other == null)
                return false;

            if (Name != other.Name)
                return false;

            if (Group != other.Group)
                return false;
            
            if (Queries.Count != other.Queries.Count)
                return false;

            // Pass false to treat two queries as equal when only their time ranges differ.
            if (compareRange)
            {
                if (!Range.Equals(other.Range))
                    return false;
            }

            for (int i = 0; i < Queries.Count; i++)
            {
                if (!Queries[i].Equals(other.Queries[i]))
                    return false;
            }
            return true;
        }

        #endregion
    }
}
