/*
 * Represents one node of a query expression tree: an operator plus an ordered list of child
 * expressions, which may themselves be groups. Most methods recurse into every child, so an
 * operation applied to the root reaches the whole tree. The Contains checks stop at the first
 * child that answers true. ResolveFixedFields builds an evaluation tree with the same shape as the
 * expression. SaveToXml and LoadFromXml round-trip the tree, writing the operator as an integer
 * followed by one element per child.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common.Query
{
    /// <summary>
    /// A node that joins its sub-expressions with And or Or; it may nest other groups.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.GroupExpression")]
    public class GroupExpression : GroupableExpression
    {
        /// <summary>
        /// Operator applied to the children; the constructor sets it to And.
        /// </summary>
        [DataMember]
        public GroupType Type;
        /// <summary>
        /// Ordered children; may be empty, and both Equals and the XML order depend on their
        /// position.
        /// </summary>
        [DataMember]
        public List<GroupableExpression> Expressions;

        public GroupExpression()
        {
            Type = GroupType.And;
            Expressions = new List<GroupableExpression>();
        }

        public override GroupableExpression Clone()
        {
            // Each child is copied through its own Clone instead of having its reference added, so
            // nested groups are copied level by level.
            GroupExpression ex = new GroupExpression();
            ex.Type = Type;
            foreach (GroupableExpression exp in Expressions)
            {
                ex.Expressions.Add(exp.Clone());
            }
            return ex;
        }

        public override bool Equals(GroupableExpression other)
        {
            // An expression of any other subclass, or null, is never equal to a group.
            GroupExpression group = other as GroupExpression;
            if (group == null)
            {
                return false;
            }
            // Order matters: the same conditions in a different order are not equal.
            if ((Type != group.Type) || (Expressions.Count != group.Expressions.Count))
            {
                return false;
            }
            for (int i = 0; i < Expressions.Count; i++)
            {
                if (!(Expressions[i].Equals(group.Expressions[i])))
                {
                    return false;
                }
            }
            return true;
        }

        public override void ResolveVariables()
        {
            // Resolution is forwarded to each child in list order.
            foreach (GroupableExpression exp in Expressions)
            {
                exp.ResolveVariables();
            }
        }

        public override bool ContainsVariables()
        {
            // An empty group reports no variables.
            foreach (GroupableExpression exp in Expressions)
            {
                if (exp.ContainsVariables())
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ContainsFixedFields()
        {
            // Same short-circuit as ContainsVariables; an empty group returns false.
            foreach (GroupableExpression exp in Expressions)
            {
                if (exp.ContainsFixedFields())
                    return true;
            }
            return false;
        }

        public override bool ContainsEventTypeFilters()
        {
            foreach (GroupableExpression exp in Expressions)
            {
                if (exp.ContainsEventTypeFilters())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Turns this group into an evaluation node carrying the group's operator, and adds one
        /// child per sub-expression in list order. Existing children are discarded.
        /// </summary>
        public override void ResolveFixedFields<T>(EvaluationItem<T> evalTreeItem)
        {
            evalTreeItem.Operator = Type;
            evalTreeItem.Children = new List<EvaluationItem<T>>();
            foreach (GroupableExpression exp in Expressions)
            {
                // The child item is created with this item passed in and is attached before
                // recursing, so the sub-expression fills an item already placed in the tree.
                EvaluationItem<T> evt = new EvaluationItem<T>(evalTreeItem);
                evalTreeItem.Children.Add(evt);
                exp.ResolveFixedFields<T>(evt);
            }
        }

        public override void AddVariables(List<VariableExpression> variables)
        {
            // All children append to the one list passed in, so variables are gathered in the
            // tree's depth-first order.
            foreach (GroupableExpression exp in Expressions)
            {
                exp.AddVariables(variables);
            }
        }

        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Group");
            }
            // The operator is stored as its integer value; LoadFromXml casts it back and uses 0 if
            // the element is missing.
            XmlHelper.AddElement(xmlOut, "Type", (int)Type);
            foreach (GroupableExpression exp in Expressions)
            {
                // Children are always written with their own outer element, which is how
                // LoadFromXml tells a nested Group from a Binary.
                exp.SaveToXml(xmlOut, true);
            }
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        public static GroupExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            if (outerTag)
            {
                // With outerTag the node must hold a "Group" child; if it has none, xmlIn becomes
                // null and the SelectNodes below throws.
                xmlIn = xmlIn["Group"];
            }
            GroupExpression ex = new GroupExpression();
            ex.Type = (GroupType) XmlHelper.LoadElementInt(xmlIn, "Type", 0);
            // Group and Binary children are read in their saved order, which Equals compares by
            // position.
            foreach (XmlNode child in xmlIn.SelectNodes("child::Group | child::Binary"))
            {
                if (child.Name == "Group")
                    ex.Expressions.Add(LoadFromXml(child, false));
                else
                    ex.Expressions.Add(BinaryExpression.LoadFromXml(child, false));
            }
            return ex;
        }
    }
}
