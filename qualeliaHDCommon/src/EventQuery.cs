/*
 * Models an event filter query as a tree of nodes and copies it, compares it and round-trips it
 * through XML and data-contract serialization. An EventQuery names one event by store and id, may
 * hold several ids grouped by store, and may hold a condition tree. In that tree, GroupExpression
 * nodes combine children with And/Or, and BinaryExpression leaves compare a field against a field,
 * a constant, a named variable or an aggregate. An aggregate runs over a nested SubExpression,
 * which has its own event, field and condition tree. Each node has Clone, Equals, SaveToXml and a
 * static LoadFromXml that recurse through the tree; outerTag says whether a node writes or expects
 * its own wrapping element or works inside one its caller has open. AddVariables collects the
 * variable nodes in place, and ResolveVariables swaps each one for its current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Root of a query. Event is set on construction, while Events and Expression stay null unless
    /// set or loaded; Clone, Equals and SaveToXml all keep null distinct from an empty value.
    /// </summary>
    [DataContract]
    public class EventQuery : IEquatable<EventQuery>
    {
        /// <summary>
        /// Saved to XML as its integer value, so Float is 0 and Text is 1, and reordering members
        /// changes how stored queries load. Float is also the fallback when a Type element is
        /// missing.
        /// </summary>
        public enum FieldType
        {
            Float,
            Text,
        }

        /// <summary>
        /// Stored as an integer in a Group's Type element; a missing element loads as 0, which is
        /// And.
        /// </summary>
        public enum GroupType
        {
            And,
            Or,
        }

        /// <summary>
        /// Written as its integer position, so adding members anywhere but the end would change the
        /// meaning of saved queries; a missing Operator element loads as 0, Equals.
        /// </summary>
        public enum OperatorType
        {
            Equals,
            NotEquals,
            Less,
            LessOrEqual,
            Greater,
            GreaterOrEqual,
            Contains,
            BeginsWith,
            EndsWith,
            NotContains,
            NotBeginsWith,
            NotEndsWith
        }

        /// <summary>
        /// Stored as an integer. A new AggregateExpression defaults to Avg, while loading one
        /// without a Type element yields Any.
        /// </summary>
        public enum AggregateType
        {
            None,
            All,
            Any,
            Avg,
            Min,
            Max,
            Count
        }

        /// <summary>
        /// Identifies a single event by store name and id. Both default to empty strings, which is
        /// also what LoadFromXml leaves when the element or its children are missing.
        /// </summary>
        [DataContract]
        public class EventExpression : IEquatable<EventExpression>
        {
            [DataMember]
            public string StoreName;
            [DataMember]
            public string Id;

            public EventExpression() 
            {
                StoreName = "";
                Id = "";
            }

            public EventExpression(string storeName, string id)
            {
                StoreName = storeName;
                Id = id;
            }

            public EventExpression Clone()
            {
                return new EventExpression() { StoreName = this.StoreName, Id = this.Id };
            }

            /// <summary>
            /// Compares both strings ordinally with ==; a null other is unequal.
            /// </summary>
            public bool Equals(EventExpression other)
            {
                if (other == null)
                    return false;
                return this.StoreName == other.StoreName && this.Id == other.Id;
            }

            /// <summary>
            /// Writes Store and Id child elements; with outerTag false they go straight into
            /// whatever element the caller has open.
            /// </summary>
            public void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if(outerTag)
                    xmlOut.WriteStartElement("Event");
                
                XmlHelper.AddElement(xmlOut, "Store", this.StoreName);
                XmlHelper.AddElement(xmlOut, "Id", this.Id);
                
                if(outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// With outerTag true, xmlIn is the parent and its first Event child is used. If there
            /// is none, an empty EventExpression is returned rather than null, unlike
            /// MultiEventExpression.LoadFromXml.
            /// </summary>
            public static EventExpression LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Event"];

                EventExpression newItem = new EventExpression();
                if (xmlIn != null)
                {
                    newItem.StoreName = XmlHelper.LoadElementString(xmlIn, "Store", "");
                    newItem.Id = XmlHelper.LoadElementString(xmlIn, "Id", "");
                }
                return newItem;
            }
        }

        /// <summary>
        /// Lists event ids per store name. The order of ids within each list matters to Equals and
        /// is kept by Clone and by the XML round trip.
        /// </summary>
        [DataContract]
        public class MultiEventExpression : IEquatable<MultiEventExpression>
        {
            [DataMember]
            public Dictionary<string, List<string>> IdsPerStore;

            public MultiEventExpression()
            {
                IdsPerStore = new Dictionary<string, List<string>>();
            }

            /// <summary>
            /// Copies each id list, so adding or removing ids on the clone leaves the source's
            /// lists unchanged.
            /// </summary>
            public MultiEventExpression Clone()
            {
                MultiEventExpression newItem = new MultiEventExpression();
                foreach (var item in IdsPerStore)
                {
                    List<string> ids = new List<string>(item.Value);
                    newItem.IdsPerStore.Add(item.Key, ids);
                }
                return newItem;
            }

            /// <summary>
            /// Needs the same set of store names, with dictionary order ignored, and for each store
            /// the same ids in the same order; for example {A:[1,2]} and {A:[2,1]} are unequal.
            /// </summary>
            public bool Equals(MultiEventExpression other)
            {
                if (other == null || this.IdsPerStore.Count != other.IdsPerStore.Count)
                    return false;

                List<string> otherIds;
                foreach (var item in IdsPerStore)
                {
                    if (!other.IdsPerStore.TryGetValue(item.Key, out otherIds))
                        return false;
                    if (item.Value.Count != otherIds.Count)
                        return false;
                    for (int i = 0; i < otherIds.Count; i++)
                    {
                        if (item.Value[i] != otherIds[i])
                            return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Each store becomes a Store element with a Name attribute and one Id child per id, in
            /// list order.
            /// </summary>
            public void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("MultiEvent");

                foreach (KeyValuePair<string, List<string>> kvp in IdsPerStore)
                {
                    xmlOut.WriteStartElement("Store");
                    xmlOut.WriteStartAttribute("Name");
                    xmlOut.WriteString(kvp.Key);
                    xmlOut.WriteEndAttribute();

                    kvp.Value.ForEach(s => XmlHelper.AddElement(xmlOut, "Id", s));

                    xmlOut.WriteEndElement();
                }

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Returns null rather than an empty object when the MultiEvent element is missing, so
            /// EventQuery.Events stays null after a round trip.
            /// </summary>
            public static MultiEventExpression LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["MultiEvent"];

                if (xmlIn == null)
                    return null;

                MultiEventExpression result = new MultiEventExpression();
                var storeNodes = xmlIn.SelectNodes("child::Store");
                foreach (XmlNode node in storeNodes)
                {
                    List<string> ids = new List<string>();

                    string name = node.Attributes["Name"].Value;
                    var idNodes = node.SelectNodes("child::Id");
                    foreach (XmlNode idNode in idNodes)
                    {
                        ids.Add(idNode.InnerText);
                    }
                    // A store name repeated in the XML makes Dictionary.Add throw
                    // ArgumentException.
                    result.IdsPerStore.Add(name, ids);
                }

                return result;
            }

        }

        /// <summary>
        /// Base for condition-tree nodes. The KnownType attributes let DataContractSerializer
        /// handle the Group and Binary subclasses stored in fields declared as this abstract type.
        /// </summary>
        [DataContract]
        [KnownType(typeof(GroupExpression))]
        [KnownType(typeof(BinaryExpression))]
        public abstract class GroupableExpression : IEquatable<GroupableExpression>
        {
            public abstract GroupableExpression Clone();
            public abstract bool Equals(GroupableExpression other);

            public abstract void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag);
            public abstract void ResolveVariables();
            public abstract bool ContainsVariables();
            public abstract void AddVariables(List<VariableExpression> variables);

            /// <summary>
            /// Takes the first Group child, else the first Binary child, else returns null. When
            /// both kinds are present, the Group wins and the Binary is not read.
            /// </summary>
            public static GroupableExpression LoadFromXml(System.Xml.XmlNode xmlIn)
            {
                XmlNode node = xmlIn.SelectSingleNode("child::Group");
                if (node != null)
                    return GroupExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Binary");
                if (node != null)
                    return BinaryExpression.LoadFromXml(node, false);

                return null;
            }
        }

        /// <summary>
        /// Combines child conditions with And or Or. An empty Expressions list is allowed and is
        /// saved as just a Type element.
        /// </summary>
        [DataContract]
        public class GroupExpression : GroupableExpression
        {
            [DataMember]
            public GroupType Type;
            [DataMember]
            public List<GroupableExpression> Expressions;

            public GroupExpression() 
            {
                Type = GroupType.And;
                Expressions = new List<GroupableExpression>();
            }

            /// <summary>
            /// Deep copy: every child is cloned recursively, down through aggregates and variables,
            /// so changing the copy's tree, including by ResolveVariables, leaves the source
            /// untouched.
            /// </summary>
            public override GroupableExpression Clone()
            {
                GroupExpression newItem = new GroupExpression();
                newItem.Type = this.Type;

                foreach (GroupableExpression expression in this.Expressions)
                {
                    newItem.Expressions.Add( expression.Clone() );
                }

                return newItem;
            }

            /// <summary>
            /// Equal only for the same Type and pairwise-equal children in the same order; And(a,b)
            /// and And(b,a) are unequal.
            /// </summary>
            public override bool Equals(GroupableExpression other)
            {
                GroupExpression otherGroup = other as GroupExpression;
                if (otherGroup == null || this.Type != otherGroup.Type || this.Expressions.Count != otherGroup.Expressions.Count)
                    return false;

                for (int i = 0; i < this.Expressions.Count; i++)
                {
                    if (!this.Expressions[i].Equals(otherGroup.Expressions[i]))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Recurses into every child. Afterwards no BinaryExpression in this subtree, including
            /// those inside aggregate subexpressions, holds a VariableExpression on its right.
            /// </summary>
            public override void ResolveVariables()
            {
                foreach (GroupableExpression expression in Expressions)
                {
                    expression.ResolveVariables();
                }
            }

            /// <summary>
            /// Stops at the first child that reports a variable; an empty group reports none.
            /// </summary>
            public override bool ContainsVariables()
            {
                foreach (GroupableExpression expression in Expressions)
                {
                    if (expression.ContainsVariables())
                        return true;
                }

                return false;
            }

            /// <summary>
            /// Appends depth-first, children left to right, without removing duplicates, so a name
            /// used twice yields two entries.
            /// </summary>
            public override void AddVariables(List<VariableExpression> variables)
            {
                foreach (GroupableExpression expression in this.Expressions)
                {
                    expression.AddVariables(variables);
                }
            }

            /// <summary>
            /// Type is written before the children. Each child gets its own Group or Binary
            /// wrapper, which LoadFromXml uses to tell the kinds apart.
            /// </summary>
            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Group");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);

                foreach (GroupableExpression expression in this.Expressions)
                    expression.SaveToXml(xmlOut, true);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// The union XPath returns Group and Binary children in document order, so the saved
            /// child order is kept.
            /// </summary>
            public static GroupExpression LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Group"];

                GroupExpression result = new GroupExpression();

                // A missing Type element yields 0, which is And.
                result.Type = (GroupType)XmlHelper.LoadElementInt(xmlIn, "Type", 0);

                var groupNodes = xmlIn.SelectNodes("child::Group | child::Binary");
                foreach (XmlNode node in groupNodes)
                {
                    if (node.Name == "Group")
                        result.Expressions.Add(LoadFromXml(node, false));
                    else
                        result.Expressions.Add(BinaryExpression.LoadFromXml(node, false));
                }

                return result;
            }

        }

        /// <summary>
        /// Wraps one OperatorType; the static members describe which operators are offered for
        /// float and text fields.
        /// </summary>
        [DataContract]
        public class BinaryOperator : IEquatable<BinaryOperator>
        {
            static HashSet<OperatorType> floatTypes;
            static HashSet<OperatorType> textTypes;

            [DataMember]
            public OperatorType Type;

            /// <summary>
            /// The float set covers equality and ordering only; the substring operators are not in
            /// it.
            /// </summary>
            static BinaryOperator()
            {
                floatTypes = new HashSet<OperatorType>() 
                    { OperatorType.Equals, OperatorType.NotEquals, OperatorType.Greater, OperatorType.GreaterOrEqual, OperatorType.Less, OperatorType.LessOrEqual };

                textTypes = new HashSet<OperatorType>() {
                    OperatorType.Equals, OperatorType.NotEquals,  OperatorType.Contains, OperatorType.NotContains,
                    OperatorType.BeginsWith, OperatorType.NotBeginsWith, OperatorType.EndsWith, OperatorType.NotEndsWith};
            }

            /// <summary>
            /// Hands out the shared static set itself rather than a copy.
            /// </summary>
            public static ICollection<OperatorType> GetSupportedFloatTypes(List<ReaderFeature> supportedFeatures)
            {
                return floatTypes;
            }

            /// <summary>
            /// Builds a new list on each call. Without ReaderFeature.ComputedValue it offers five
            /// basic text operators; with it, the negated forms are inserted so that each follows
            /// its positive form.
            /// </summary>
            public static ICollection<OperatorType> GetSupportedTextTypes(List<ReaderFeature> supportedFeatures)
            {
                List<OperatorType> textTypesRetVal = new List<OperatorType>() 
                    { OperatorType.Equals, OperatorType.NotEquals,  OperatorType.Contains, 
                      OperatorType.BeginsWith, OperatorType.EndsWith };

                if (supportedFeatures.Contains(ReaderFeature.ComputedValue))
                {
                    // The order of these calls matters. [Equals, NotEquals, Contains, BeginsWith,
                    // EndsWith] gets NotBeginsWith at index 4, before EndsWith, then NotEndsWith
                    // at the end, then NotContains at index 3. The result is [Equals, NotEquals,
                    // Contains, NotContains, BeginsWith, NotBeginsWith, EndsWith, NotEndsWith];
                    // inserting NotContains first would shift index 4 and place NotBeginsWith
                    // before BeginsWith.
                    textTypesRetVal.Insert(4, OperatorType.NotBeginsWith);
                    textTypesRetVal.Add(OperatorType.NotEndsWith);
                    textTypesRetVal.Insert(3, OperatorType.NotContains);
                }
                return textTypesRetVal;
            }

            /// <summary>
            /// True for the six substring operators and false for the equality and ordering ones.
            /// </summary>
            public static bool DisplayAsText(OperatorType type)
            {
                if (OperatorType.Contains == type ||
                    OperatorType.BeginsWith == type ||
                    OperatorType.EndsWith == type ||
                    OperatorType.NotContains == type ||
                    OperatorType.NotBeginsWith == type ||
                    OperatorType.NotEndsWith == type
                    )
                    return true;
                return false;
            }

            public BinaryOperator()
            {
                Type = OperatorType.Equals;
            }

            public BinaryOperator(OperatorType type)
            {
                Type = type;
            }

            /// <summary>
            /// Compares only the operator type.
            /// </summary>
            public bool Equals(BinaryOperator other)
            {
                if (other == null)
                    return false;

                return (this.Type == other.Type);
            }
        }

        /// <summary>
        /// Leaf condition: a field on the left, compared by Operator against a right-hand
        /// expression. A new instance compares an unnamed float field with Equals against the float
        /// 0.
        /// </summary>
        [DataContract]
        public class BinaryExpression : GroupableExpression
        {
            [DataMember]
            public FieldExpression Left;
            [DataMember]
            public BinaryOperator Operator;
            [DataMember]
            public RightHandExpression Right;

            public BinaryExpression()
            {
                Left = new FieldExpression(FieldType.Float, "");
                Operator = new BinaryOperator();
                Right = new ValueExpression(0);
            }

            /// <summary>
            /// Left is cast back because Clone is declared to return RightHandExpression, and the
            /// operator gets a fresh instance instead of being shared.
            /// </summary>
            public override GroupableExpression Clone()
            {
                return new BinaryExpression() { Right = this.Right.Clone(), Left = (FieldExpression)this.Left.Clone(), Operator = new BinaryOperator(this.Operator.Type) };
            }

            /// <summary>
            /// Compares left, operator and right; Right's own Equals rejects other subtypes, so a
            /// field and a value never match.
            /// </summary>
            public override bool Equals(GroupableExpression other)
            {
                BinaryExpression otherBinary = other as BinaryExpression;
                if (otherBinary == null)
                    return false;
                return this.Left.Equals(otherBinary.Left) && this.Operator.Equals(otherBinary.Operator) && this.Right.Equals(otherBinary.Right);
            }

            /// <summary>
            /// Only the right side can carry variables, either directly or inside an aggregate's
            /// nested condition tree.
            /// </summary>
            public override bool ContainsVariables()
            {
                if (Right is VariableExpression)
                    return true;
                else if (Right is AggregateExpression && (Right as AggregateExpression).Expression.ContainsVariables())
                    return true;

                return false;
            }

            /// <summary>
            /// Adds the tree's own VariableExpression instances, not copies, so Values set on the
            /// collected entries are what ResolveVariables later substitutes.
            /// </summary>
            public override void AddVariables(List<VariableExpression> variables)
            {
                if (Right is VariableExpression)
                    variables.Add(Right as VariableExpression);
                else if (Right is AggregateExpression)
                {
                    (Right as AggregateExpression).Expression.AddVariables(variables);
                }
            }

            /// <summary>
            /// Puts the variable's ValueExpression object itself in Right and drops the name. After
            /// this, ContainsVariables is false for this node and AddVariables finds nothing here,
            /// so variables must be collected before they are resolved.
            /// </summary>
            public override void ResolveVariables()
            {
                if (Right is VariableExpression)
                    Right = (Right as VariableExpression).Value;
                else if (Right is AggregateExpression)
                {
                    (Right as AggregateExpression).Expression.ResolveVariables();
                }
            }

            /// <summary>
            /// Writes the Operator integer, then a Left element wrapping the field's Type and Name,
            /// then the right side inside its own Field, Value, Variable or Aggregate element so
            /// LoadFromXml can pick the subtype.
            /// </summary>
            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Binary");

                XmlHelper.AddElement(xmlOut, "Operator", (int)Operator.Type);

                xmlOut.WriteStartElement("Left");
                Left.SaveToXml(xmlOut, false);
                xmlOut.WriteEndElement();

                Right.SaveToXml(xmlOut, true);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Right keeps its ValueExpression(0) default if no known right-hand element exists. If
            /// several exist, the later checks win: Aggregate over Variable, over Value, over
            /// Field.
            /// </summary>
            public static BinaryExpression LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Binary"];

                BinaryExpression result = new BinaryExpression();

                result.Operator.Type = (OperatorType)XmlHelper.LoadElementInt(xmlIn, "Operator", 0);

                // Reads the children of the Left element, matching SaveToXml, which writes the
                // field there without a Field wrapper.
                XmlNode node = xmlIn["Left"];
                result.Left = FieldExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Field");
                if (node != null)
                    result.Right = FieldExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Value");
                if (node != null)
                    result.Right = ValueExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Variable");
                if (node != null)
                    result.Right = VariableExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Aggregate");
                if (node != null)
                    result.Right = AggregateExpression.LoadFromXml(node, false);

                return result;
            }
        }

        /// <summary>
        /// The KnownType list lets DataContractSerializer accept any of the four subclasses in
        /// fields typed as RightHandExpression.
        /// </summary>
        [DataContract]
        [KnownType(typeof(FieldExpression))]
        [KnownType(typeof(ValueExpression))]
        [KnownType(typeof(VariableExpression))]
        [KnownType(typeof(AggregateExpression))]
        public abstract class RightHandExpression : IEquatable<RightHandExpression>
        {
            /// <summary>
            /// Gives the type the operand yields: the stored type for fields and values, the held
            /// value's type for variables, and the aggregated field's type for aggregates.
            /// </summary>
            public abstract FieldType GetFieldType();
            public abstract RightHandExpression Clone();

            public abstract bool Equals(RightHandExpression other);

            public abstract void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag);
        }

        /// <summary>
        /// Names a field with its type. It is the left side of every BinaryExpression and can also
        /// be a right side.
        /// </summary>
        [DataContract]
        public class FieldExpression : RightHandExpression, IEquatable<FieldExpression>
        {
            [DataMember]
            public FieldType Type;
            [DataMember]
            public string FieldName;

            public FieldExpression(FieldType type, string fieldName)
            {
                Type = type;
                FieldName = fieldName;
            }

            public override FieldType GetFieldType()
            {
                return Type;
            }

            public override RightHandExpression Clone()
            {
                return new FieldExpression(Type, FieldName);
            }

            /// <summary>
            /// Routes object.Equals to the typed comparison; GetHashCode is overridden alongside
            /// it.
            /// </summary>
            public override bool Equals(object obj)
            {
                return this.Equals(obj as FieldExpression);
            }

            public override bool Equals(RightHandExpression other)
            {
                return this.Equals(other as FieldExpression);
            }

            /// <summary>
            /// Both type and name must match, so a Float field and a Text field with the same name
            /// are different.
            /// </summary>
            public bool Equals(FieldExpression other)
            {
                if (other == null)
                    return false;

                return this.Type == other.Type && this.FieldName == other.FieldName;
            }

            public override int GetHashCode()
            {
                return (int)Type << 16 + this.FieldName.GetHashCode();
            }

            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Field");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);
                XmlHelper.AddElement(xmlOut, "Name", FieldName);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Missing Type or Name children fall back to Float and an empty string, the same as
            /// the default left field of a BinaryExpression.
            /// </summary>
            public static FieldExpression LoadFromXml(System.Xml.XmlNode XmlIn, bool outerTag)
            {
                if (outerTag)
                    XmlIn = XmlIn["Field"];

                int type = XmlHelper.LoadElementInt(XmlIn, "Type", (int)FieldType.Float);
                string fieldName = XmlHelper.LoadElementString(XmlIn, "Name", "");

                return new FieldExpression((FieldType)type, fieldName);
            }
        }

        /// <summary>
        /// Constant operand. Only the member matching Type is meaningful: a float value leaves Text
        /// null, and a text value leaves Float at 0.
        /// </summary>
        [DataContract]
        public class ValueExpression : RightHandExpression
        {
            [DataMember]
            public FieldType Type;

            [DataMember]
            public float Float;
            [DataMember]
            public string Text;

            public ValueExpression(float value)
            {
                Type = FieldType.Float;

                Float = value;
            }

            public ValueExpression(string value)
            {
                Type = FieldType.Text;

                Text = value;
            }

            public override FieldType GetFieldType()
            {
                return Type;
            }

            public override RightHandExpression Clone()
            {
                if (Type == FieldType.Float)
                    return new ValueExpression(Float);
                else
                    return new ValueExpression(Text);
            }

            /// <summary>
            /// Compares both payload members, which works because the unused one keeps its default;
            /// ValueExpression(0) and ValueExpression("") still differ by Type.
            /// </summary>
            public override bool Equals(RightHandExpression other)
            {
                ValueExpression otherValue = other as ValueExpression;
                if (otherValue == null)
                    return false;
                return this.Type == otherValue.Type && this.Float == otherValue.Float && this.Text == otherValue.Text;
            }

            /// <summary>
            /// Writes Type, then only Float or Text; the other member is not stored and comes back
            /// at its default.
            /// </summary>
            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Value");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);
                if (Type == FieldType.Float)
                    XmlHelper.AddElement(xmlOut, "Float", Float);
                else
                    XmlHelper.AddElement(xmlOut, "Text", Text);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Any Type other than 0 is treated as Text. For example, Type 1 with no Text child
            /// loads as an empty string, and Type 0 with no Float child loads as 0. The stored
            /// double is narrowed to float.
            /// </summary>
            public static ValueExpression LoadFromXml(System.Xml.XmlNode XmlIn, bool outerTag)
            {
                if (outerTag)
                    XmlIn = XmlIn["Value"];

                int type = XmlHelper.LoadElementInt(XmlIn, "Type", (int)FieldType.Float);
                if (type == (int)FieldType.Float)
                    return new ValueExpression((float)XmlHelper.LoadElementDouble(XmlIn, "Float", 0));
                else
                    return new ValueExpression(XmlHelper.LoadElementString(XmlIn, "Text", ""));
            }
        }

        /// <summary>
        /// Named placeholder for a constant. Value carries its type and current content and is what
        /// ResolveVariables puts in its place.
        /// </summary>
        [DataContract]
        public class VariableExpression : RightHandExpression
        {
            [DataMember]
            public string Name;

            [DataMember]
            public ValueExpression Value;

            /// <summary>
            /// Starts at 0 or an empty string depending on type, so Value is set from construction.
            /// </summary>
            public VariableExpression(string name, FieldType type)
            {
                Name = name;
                Value = (type == FieldType.Float ? new ValueExpression(0) : new ValueExpression(""));
            }

            public override FieldType GetFieldType()
            {
                return Value.GetFieldType();
            }

            /// <summary>
            /// The constructor sets the type, then the initializer copies both payload members into
            /// the new Value, giving a separate ValueExpression with the same content.
            /// </summary>
            public override RightHandExpression Clone()
            {
                return new VariableExpression(Name, Value.Type) { Value = { Float = Value.Float, Text = Value.Text } };
            }

            /// <summary>
            /// Matches on name and value type only, so two variables with equal name and type but
            /// different current values are equal.
            /// </summary>
            public override bool Equals(RightHandExpression other)
            {
                VariableExpression otherVar = other as VariableExpression;
                if (otherVar == null)
                    return false;
                return this.Name == otherVar.Name && this.Value.Type == otherVar.Value.Type;
            }

            /// <summary>
            /// Value is written without its own wrapper, so its Type and Float or Text sit beside
            /// Name inside the Variable element.
            /// </summary>
            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Variable");

                XmlHelper.AddElement(xmlOut, "Name", Name);
                Value.SaveToXml(xmlOut, false);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Reads Value from the same element as Name, mirroring SaveToXml; the loaded value
            /// then replaces the constructor's default.
            /// </summary>
            public static VariableExpression LoadFromXml(System.Xml.XmlNode XmlIn, bool outerTag)
            {
                if (outerTag)
                    XmlIn = XmlIn["Variable"];

                string name = XmlHelper.LoadElementString(XmlIn, "Name", "");
                var valueExpr = ValueExpression.LoadFromXml(XmlIn, false);
                VariableExpression result = new VariableExpression(name, valueExpr.Type);
                result.Value = valueExpr;
                return result;
            }

        }

        /// <summary>
        /// Right side that summarizes a field over events matched by a nested SubExpression; Type
        /// names the summary.
        /// </summary>
        [DataContract]
        public class AggregateExpression : RightHandExpression
        {
            [DataMember]
            public AggregateType Type;
            [DataMember]
            public SubExpression Expression;

            public AggregateExpression()
            {
                Type = AggregateType.Avg;
                Expression = new SubExpression();
            }

            /// <summary>
            /// Uses the aggregated field's declared type.
            /// </summary>
            public override FieldType GetFieldType()
            {
                return Expression.Field.Type;
            }

            public override RightHandExpression Clone()
            {
                return new AggregateExpression() { Expression = this.Expression.Clone(), Type = this.Type };
            }

            public override bool Equals(RightHandExpression other)
            {
                AggregateExpression otherAgg = other as AggregateExpression;
                if (otherAgg == null)
                    return false;
                return this.Type == otherAgg.Type && this.Expression.Equals(otherAgg.Expression);
            }

            /// <summary>
            /// The SubExpression is written without a wrapper, so its Event, Field and Group or
            /// Binary elements sit next to Type inside Aggregate.
            /// </summary>
            public override void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Aggregate");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);
                Expression.SaveToXml(xmlOut, false);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            public static AggregateExpression LoadFromXml(System.Xml.XmlNode XmlIn, bool outerTag)
            {
                AggregateExpression result = new AggregateExpression();

                // A missing Type element yields Any, not the Avg set by the constructor.
                result.Type = (AggregateType)XmlHelper.LoadElementInt(XmlIn, "Type", (int)AggregateType.Any);
                result.Expression = SubExpression.LoadFromXml(XmlIn, false);

                return result;
            }
        }

        /// <summary>
        /// Nested query made of an event, the field to aggregate and the condition those events
        /// must meet.
        /// </summary>
        [DataContract]
        public class SubExpression : IEquatable<SubExpression>
        {
            [DataMember]
            public EventExpression Event;
            [DataMember]
            public FieldExpression Field;
            [DataMember]
            public GroupableExpression Expression;

            public SubExpression()
            {
                Field = new FieldExpression(FieldType.Float, "");
                Expression = new BinaryExpression();
                Event = new EventExpression();
            }

            public SubExpression Clone()
            {
                return new SubExpression() { Field=(FieldExpression)this.Field.Clone(), Expression = this.Expression.Clone(), Event = this.Event.Clone() };
            }

            /// <summary>
            /// All three parts must match.
            /// </summary>
            public bool Equals(SubExpression other)
            {
                if (other == null)
                    return false;
                return this.Event.Equals(other.Event) && this.Field.Equals(other.Field) && this.Expression.Equals(other.Expression);
            }

            public bool ContainsVariables()
            {
                return Expression.ContainsVariables();
            }

            public void AddVariables(List<VariableExpression> variables)
            {
                Expression.AddVariables(variables);
            }

            public void ResolveVariables()
            {
                this.Expression.ResolveVariables();
            }

            /// <summary>
            /// Each part writes its own Event, Field, and Group or Binary wrapper, which
            /// LoadFromXml then finds by name.
            /// </summary>
            public void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Sub");

                Event.SaveToXml(xmlOut, true);
                Field.SaveToXml(xmlOut, true);
                Expression.SaveToXml(xmlOut, true);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            /// <summary>
            /// Event and Field fall back to empty or Float defaults when their elements are
            /// missing. Expression becomes null when there is neither a Group nor a Binary child.
            /// </summary>
            public static SubExpression LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Sub"];

                SubExpression newItem = new SubExpression();

                newItem.Event = EventExpression.LoadFromXml(xmlIn, true);
                newItem.Field = FieldExpression.LoadFromXml(xmlIn, true);
                newItem.Expression = GroupableExpression.LoadFromXml(xmlIn);

                return newItem;
            }
        }

        /// <summary>
        /// Set on construction; loaded as an empty event when no Event element exists.
        /// </summary>
        [DataMember]
        public EventExpression Event;
        /// <summary>
        /// Null means there is no multi-event list; LoadFromXml leaves it null when the MultiEvent
        /// element is absent.
        /// </summary>
        [DataMember]
        public MultiEventExpression Events;
        /// <summary>
        /// Optional condition tree; null means there is none.
        /// </summary>
        [DataMember]
        public GroupableExpression Expression;

        public EventQuery()
        {
            Event = new EventExpression();
            Events = null;
            this.Expression = null;
        }

        /// <summary>
        /// Deep copy that keeps a null Events or Expression as null.
        /// </summary>
        public EventQuery Clone()
        {
            EventQuery newItem = new EventQuery();
            newItem.Event = this.Event.Clone();
            newItem.Events = this.Events == null ? null : this.Events.Clone();
            newItem.Expression = this.Expression == null ? null : this.Expression.Clone();
            return newItem;
        }

        /// <summary>
        /// A null Events or Expression equals only null on the other side; for example, an empty
        /// MultiEventExpression and null are unequal.
        /// </summary>
        public bool Equals(EventQuery other)
        {
            if( other == null )
                return false;

            if (!this.Event.Equals(other.Event))
                return false;

            if (this.Events == null ? other.Events != null : !this.Events.Equals(other.Events))
                return false;

            if (this.Expression == null)
                return (other.Expression == null);
            else
                return this.Expression.Equals(other.Expression);
        }

        /// <summary>
        /// With outerTag true, xmlIn is the parent of EventQuery. Each part is looked up by element
        /// name, so the order of the children in the XML does not matter.
        /// </summary>
        public static EventQuery LoadFromXml(System.Xml.XmlNode xmlIn, bool outerTag)
        {
            if (outerTag)
                xmlIn = xmlIn["EventQuery"];

            EventQuery newItem = new EventQuery();

            newItem.Event = EventExpression.LoadFromXml(xmlIn, true);
            newItem.Events = MultiEventExpression.LoadFromXml(xmlIn, true);
            newItem.Expression = GroupableExpression.LoadFromXml(xmlIn);

            return newItem;
        }

        /// <summary>
        /// Event is written each time, and the optional parts are skipped when null, which
        /// LoadFromXml reads back as null.
        /// </summary>
        public void SaveToXml(System.Xml.XmlTextWriter xmlOut, bool outerTag)
        {
            if(outerTag)
                xmlOut.WriteStartElement("EventQuery");

            Event.SaveToXml(xmlOut, true);
            if (Events != null)
                Events.SaveToXml(xmlOut, true);
            if(Expression!=null)
                Expression.SaveToXml(xmlOut, true);
            
            if(outerTag)
                xmlOut.WriteEndElement();
        }
    }
}
