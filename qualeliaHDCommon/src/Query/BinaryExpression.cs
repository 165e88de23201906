/*
 * Models the comparison part of an event query as a tree of data-contract objects that can be
 * saved either by DataContract serialization or in a hand-written XML format. A BinaryExpression
 * compares a FieldExpression on the left, through a BinaryOperator, with a RightHandExpression on
 * the right. The right side is a field, a literal ValueExpression, a named VariableExpression, or
 * an AggregateExpression over a SubExpression, which holds a signal, a field and a nested filter.
 * The concrete expression classes each offer Clone, Equals, SaveToXml and a static LoadFromXml,
 * and each recurses into its children, so a whole tree copies, compares and persists together.
 * AddVariables collects the variable nodes so their Value can be set, and ResolveVariables then
 * swaps those values into the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using qualelia.HD.Common.Properties;

namespace qualelia.HD.Common.Query
{
    /// <summary>
    /// Wraps an OperatorType so it can be serialized as its own contract member. The static helpers
    /// tell which operators apply to float, text and enum-like fields.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.BinaryOperator")]
    public class BinaryOperator : IEquatable<BinaryOperator>
    {
        /// <summary>
        /// Operators offered for float fields: equality and the four ordering comparisons.
        /// </summary>
        private static readonly HashSet<OperatorType> floatTypes = new HashSet<OperatorType> { OperatorType.Equals, OperatorType.NotEquals,
                                                                                               OperatorType.Greater, OperatorType.GreaterOrEqual,
                                                                                               OperatorType.Less, OperatorType.LessOrEqual };
        private static readonly HashSet<OperatorType> textTypes = new HashSet<OperatorType> { OperatorType.Equals, OperatorType.NotEquals,
                                                                                              OperatorType.Contains, OperatorType.NotContains,
                                                                                              OperatorType.BeginsWith, OperatorType.NotBeginsWith,
                                                                                              OperatorType.EndsWith, OperatorType.NotEndsWith };
        private static readonly HashSet<OperatorType> enumTypes = new HashSet<OperatorType> { OperatorType.Equals, OperatorType.NotEquals };


        /// <summary>
        /// Returns the same shared six-operator set for any feature list.
        /// </summary>
        public static ICollection<OperatorType> GetSupportedFloatTypes(List<ReaderFeature> supportedFeatures)
        {
            return floatTypes;
        }

        public static ICollection<OperatorType> GetSupportedTextTypes(List<ReaderFeature> supportedFeatures)
        {
            // Base text operators, in display order, that are offered whatever features the reader
            // has.
            List<OperatorType> types = new List<OperatorType>() { OperatorType.Equals, OperatorType.NotEquals,
                                                                  OperatorType.Contains,
                                                                  OperatorType.BeginsWith, OperatorType.EndsWith};
            // The negated substring operators are only offered when the reader reports the
            // ComputedValue feature.
            if (supportedFeatures.Contains(ReaderFeature.ComputedValue))
            {
                // The insert order keeps the list grouped. Inserting at 4 first puts NotBeginsWith
                // after BeginsWith, Add appends NotEndsWith, and the later insert at 3 puts
                // NotContains after Contains. The result is Equals, NotEquals, Contains,
                // NotContains, BeginsWith, NotBeginsWith, EndsWith, NotEndsWith. Doing the index-3
                // insert first would shift index 4 by one.
                types.Insert(4, OperatorType.NotBeginsWith);
                types.Add(OperatorType.NotEndsWith);
                types.Insert(3, OperatorType.NotContains);
            }
            return types;
        }

        public static ICollection<OperatorType> GetSupportedEnumTypes(List<ReaderFeature> supportedFeatures)
        {
            return enumTypes;
        }

        /// <summary>
        /// True for the six substring-style operators. Equals, NotEquals and the ordering
        /// comparisons return false.
        /// </summary>
        public static bool DisplayAsText(OperatorType type)
        {
           return ((type == OperatorType.Contains) || (type == OperatorType.BeginsWith) || (type == OperatorType.EndsWith) ||
                    (type == OperatorType.NotContains) || (type == OperatorType.NotBeginsWith) || (type == OperatorType.NotEndsWith));
        }
        

        [DataMember]
        public OperatorType Type;
        
        /// <summary>
        /// A new operator defaults to Equals, which appears in every supported-operator list above.
        /// </summary>
        public BinaryOperator()
        {
            Type = OperatorType.Equals;
        }

        public BinaryOperator(OperatorType type)
        {
            Type = type;
        }

        /// <summary>
        /// Two operators are equal when their types match. A null argument gives false.
        /// </summary>
        public bool Equals(BinaryOperator other)
        {
            return (other != null) && (Type == other.Type);
        }
    }

    /// <summary>
    /// One comparison of the form "field operator right-hand side", used as a leaf of a groupable
    /// query expression.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.BinaryExpression")]
    public class BinaryExpression : GroupableExpression
    {
        [DataMember]
        public FieldExpression Left;
        [DataMember]
        public BinaryOperator Operator;
        [DataMember]
        public RightHandExpression Right;

        /// <summary>
        /// Default expression: an unnamed Float field compared with Equals against the literal 0.
        /// </summary>
        public BinaryExpression()
        {
            Left = new FieldExpression(FieldType.Float, "");
            Operator = new BinaryOperator();
            Right = new ValueExpression(0f);
        }

        /// <summary>
        /// Deep copy: each part is cloned through its own Clone, so the copy shares no mutable node
        /// with this expression.
        /// </summary>
        public override GroupableExpression Clone()
        {
            BinaryExpression ex = new BinaryExpression();
            ex.Right = Right.Clone();
            ex.Left = (FieldExpression)Left.Clone();
            ex.Operator = new BinaryOperator(Operator.Type);
            return ex;
        }

        /// <summary>
        /// Equal only when the other expression is also binary and the left field, operator and
        /// right side all match by their own Equals.
        /// </summary>
        public override bool Equals(GroupableExpression other)
        {
            BinaryExpression expr = other as BinaryExpression;
            return ((expr != null) && Left.Equals(expr.Left) && Operator.Equals(expr.Operator) && Right.Equals(expr.Right));
        }
        
        /// <summary>
        /// Only the right side can hold variables. For an aggregate, the question goes on to the
        /// filter inside its SubExpression.
        /// </summary>
        public override bool ContainsVariables()
        {
            if (Right is VariableExpression)
            {
                return true;
            }
            else if (Right is AggregateExpression)
            {
                return (Right as AggregateExpression).Expression.ContainsVariables(); 
            }
            else
            {
                return false;  
            }
        }

        /// <summary>
        /// Appends the VariableExpression instances themselves, not copies, so setting a collected
        /// variable's Value changes what ResolveVariables later puts into this tree.
        /// </summary>
        public override void AddVariables(List<VariableExpression> variables)
        {
            if (Right is VariableExpression)
            {
                variables.Add(Right as VariableExpression);
            }
            else if (Right is AggregateExpression)
            {
                 (Right as AggregateExpression).Expression.AddVariables(variables);
            }
        }

        /// <summary>
        /// Replaces each variable with its current value. After this call ContainsVariables returns
        /// false for this right side.
        /// </summary>
        public override void ResolveVariables()
        {
            if (Right is VariableExpression)
            {
                // Right now refers to the variable's own ValueExpression object, so later changes
                // to that variable's Value fields show up here too.
                Right = (Right as VariableExpression).Value;
            }
            else if( Right is AggregateExpression )
            {
                //Aggregate can also contain variables
                (Right as AggregateExpression).Expression.ResolveVariables();
            }
        }

        /// <summary>
        /// Only the left field is checked. A field on the right side does not count as a fixed
        /// field here.
        /// </summary>
        public override bool ContainsFixedFields()
        {
            if (Left.FixedField)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the left field is of EventType type, which marks this comparison as a filter
        /// on the event type.
        /// </summary>
        public override bool ContainsEventTypeFilters()
        {
            return Left.Type == FieldType.EventType;
        }
        
        public override void ResolveFixedFields<T>(EvaluationItem<T> evalTreeItem)
        {
        }

        /// <summary>
        /// Writes the operator as its integer enum value. The left field goes inside a "Left"
        /// element without its own tag. The right side keeps its own outer tag, because LoadFromXml
        /// identifies the right side's kind from that tag.
        /// </summary>
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Binary");
            }
            XmlHelper.AddElement(xmlOut, "Operator", (int) Operator.Type);
            xmlOut.WriteStartElement("Left");
            Left.SaveToXml(xmlOut, false);
            xmlOut.WriteEndElement();
            Right.SaveToXml(xmlOut, true);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds a default expression and then overwrites its parts from the XML. Missing elements
        /// leave the defaults, and a missing Operator element reads as 0 cast to OperatorType.
        /// </summary>
        public static BinaryExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            if (outerTag)
            {
                xmlIn = xmlIn["Binary"];
            }
            BinaryExpression ex = new BinaryExpression();
            ex.Operator.Type = (OperatorType) XmlHelper.LoadElementInt(xmlIn, "Operator", 0);
            
            XmlNode leftNode = xmlIn["Left"];
            ex.Left = FieldExpression.LoadFromXml(leftNode, false);

            // The right side is probed as Field, Value, Variable and Aggregate in that order. When
            // several are present, the last one found wins. When none is present, Right stays the
            // default literal 0.
            XmlNode rightNode = xmlIn.SelectSingleNode("child::Field");
            if (rightNode != null)
            {
               ex.Right = FieldExpression.LoadFromXml(rightNode, false);
            }
            rightNode = xmlIn.SelectSingleNode("child::Value");
            if (rightNode != null)
            {
                ex.Right = ValueExpression.LoadFromXml(rightNode, false);
            }
            rightNode = xmlIn.SelectSingleNode("child::Variable");
            if (rightNode != null)
            {
                ex.Right = VariableExpression.LoadFromXml(rightNode, false);
            }
            // Both element spellings are accepted. AggregateExpression.SaveToXml writes the
            // "Aggragate" form.
            rightNode = xmlIn.SelectSingleNode("child::Aggregate") ?? xmlIn.SelectSingleNode("child::Aggragate");
            if (rightNode != null)
            {
                ex.Right = AggregateExpression.LoadFromXml(rightNode, false);
            }
            return ex;
        }
    }

    /// <summary>
    /// A literal constant. Type selects which of Float, Text or the event type is meaningful, and
    /// the other fields keep their type defaults: 0, null and 0.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.ValueExpression")]
    public class ValueExpression : RightHandExpression
    {
        [DataMember]
        public FieldType Type;
        [DataMember]
        public float Float;
        [DataMember]
        public string Text;

        /// <summary>
        /// The event type is stored as an int backing field, and the EventType property casts to
        /// and from it.
        /// </summary>
        [DataMember]
        private int eventType;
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

        public ValueExpression(EventType value)
        {
            Type = FieldType.EventType;
            EventType = value;
        }

        public EventType EventType
        {
            get => (EventType) eventType;
            set => eventType = (int) value;
        }

        public override FieldType GetFieldType()
        {
            return Type;
        }

        /// <summary>
        /// The copy carries only the field selected by Type. Any value set in the other fields is
        /// dropped. Types other than Float and EventType are cloned as text.
        /// </summary>
        public override RightHandExpression Clone()
        {
            switch (Type)
            {
                case FieldType.Float:
                    return new ValueExpression(Float);
                case FieldType.EventType:
                    return new ValueExpression(EventType);
                default:
                    return new ValueExpression(Text);
            }
        }

        /// <summary>
        /// Compares every field, not just the active one, so two literals of the same type are
        /// equal only if their unused fields also match. Constructor-built values keep those fields
        /// at their defaults.
        /// </summary>
        public override bool Equals(RightHandExpression other)
        {
            ValueExpression exp = other as ValueExpression;
            return ((exp != null) && (Type == exp.Type) && (Float == exp.Float) && (Text == exp.Text) && (EventType == exp.EventType));
        }

        /// <summary>
        /// Writes the type code and then only the active value. A float is widened to double for
        /// writing, and the event type goes under the lowercase element name "eventType".
        /// </summary>
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Value");
            }
            XmlHelper.AddElement(xmlOut, "Type", (int) Type);
            if (Type == FieldType.Float)
            {
                XmlHelper.AddElement(xmlOut, "Float", (double) Float);
            }
            else if (Type == FieldType.EventType) 
            {
                XmlHelper.AddElement(xmlOut, "eventType", eventType);
            }
            else 
            {
                XmlHelper.AddElement(xmlOut, "Text", Text);
            }
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Any type code other than Float or EventType loads as text. A missing Type reads as 0,
        /// and a missing Text reads as the empty string rather than null.
        /// </summary>
        public static ValueExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
        {
            if (outerTag)
            {
                XmlIn = XmlIn["Value"];
            }
            FieldType type = (FieldType) XmlHelper.LoadElementInt(XmlIn, "Type", 0);
            if (type == FieldType.Float)
            {
                return new ValueExpression((float)XmlHelper.LoadElementDouble(XmlIn, "Float", 0));
            }
            if (type == FieldType.EventType)
            {
                return new ValueExpression((EventType) XmlHelper.LoadElementInt(XmlIn, "eventType", 0));
            }
            return new ValueExpression(XmlHelper.LoadElementString(XmlIn, "Text", ""));
        }
    }

    /// <summary>
    /// Base for everything allowed on the right of a comparison. The KnownType attributes let
    /// DataContract serialization write and read the four concrete subclasses through this abstract
    /// type. XML loading picks the subclass from the element name in BinaryExpression.LoadFromXml.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.RightHandExpression")]
    [KnownType(typeof(FieldExpression))]
    [KnownType(typeof(ValueExpression))]
    [KnownType(typeof(VariableExpression))]
    [KnownType(typeof(AggregateExpression))]
    public abstract class RightHandExpression : IEquatable<RightHandExpression>
    {
        public abstract FieldType GetFieldType();

        public abstract RightHandExpression Clone();

        public abstract bool Equals(RightHandExpression other);

        public abstract void SaveToXml(XmlWriter xmlOut, bool outerTag);
    }


    /// <summary>
    /// Names an event or time-period field by its internal FieldName, with a separate DisplayName
    /// for showing it and a FixedField flag.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.FieldExpression")]
    public class FieldExpression : RightHandExpression, IEquatable<FieldExpression>
    {
        [DataMember]
        public FieldType Type;
        [DataMember]
        public string FieldName;
        [DataMember]
        public string DisplayName;
        [DataMember]
        public bool FixedField;

        /// <summary>
        /// Maps a display name to the short internal name used by the predefined event fields. It
        /// matches the resource strings, and for the comments also the literal "Comment1" and
        /// "Comment2". Any other name is returned unchanged, so, for example, "Speed" stays
        /// "Speed".
        /// </summary>
        private static string GetLegacyFieldName(string displayName)
        {
            if (displayName == qualelia.HD.Common.Properties.Resources.MessageTemplate)
                return "Mt";
            if (displayName == qualelia.HD.Common.Properties.Resources.Comment1 || displayName == "Comment1")
                return "C1";
            if (displayName == qualelia.HD.Common.Properties.Resources.Comment2 || displayName == "Comment2")
                return "C2";
            if (displayName == qualelia.HD.Common.Properties.Resources.Priority)
                return "Prio";
            if (displayName == qualelia.HD.Common.Properties.Resources.EventType)
                return "ET";
            return displayName;
        }

        /// <summary>
        /// When no display name is given, DisplayName is the same as fieldName.
        /// </summary>
        public FieldExpression(FieldType type, string fieldName)
        {
            Type = type;
            FieldName = fieldName;
            FixedField = false;
            DisplayName = fieldName;
        }

        public FieldExpression(FieldType type, string fieldName, bool fixedField)
        {
            Type = type;
            FieldName = fieldName;
            FixedField = fixedField;
            DisplayName = fieldName;
        }

        public FieldExpression(FieldType type, string fieldName, string displayName, bool fixedField) : this(type, fieldName, fixedField)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// Predefined event fields, all marked FixedField. EventFields lists them in this order.
        /// </summary>
        public static FieldExpression FieldMessage = new FieldExpression(FieldType.Text, "Mt", Resources.MessageTemplate, true);
        public static FieldExpression FieldComment1 = new FieldExpression(FieldType.Text, "C1", Resources.Comment1, true);
        public static FieldExpression FieldComment2 = new FieldExpression(FieldType.Text, "C2", Resources.Comment2, true);
        public static FieldExpression FieldPriority = new FieldExpression(FieldType.Text, "Prio", Resources.Priority, true);
        public static FieldExpression FieldEventType = new FieldExpression(FieldType.EventType, "ET", Resources.EventType, true);

        public static List<FieldExpression> EventFields = new List<FieldExpression>
            {FieldMessage, FieldComment1, FieldComment2, FieldPriority, FieldEventType};

        /// <summary>
        /// Predefined time-period fields, not marked fixed. The field names start with an
        /// underscore.
        /// </summary>
        public static FieldExpression FieldStartTrigger = new FieldExpression(FieldType.Float, "_StartTrigger", Resources.StartTrigger, false);
        public static FieldExpression FieldStopTrigger = new FieldExpression(FieldType.Float, "_StopTrigger", Resources.StopTrigger, false);
        public static FieldExpression FieldTpName = new FieldExpression(FieldType.Text, "_Name", Resources.Name, false);


        public static List<FieldExpression> TimePeriodFields = new List<FieldExpression>
            { FieldStartTrigger, FieldStopTrigger, FieldTpName };


        public override FieldType GetFieldType()
        {
            return Type;
        }

        public override RightHandExpression Clone()
        {
            FieldExpression exp = new FieldExpression(Type, FieldName, DisplayName, FixedField);
            return exp;   
        }

        /// <summary>
        /// Overriding object.Equals together with GetHashCode lets fields act as keys in hashed
        /// collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as FieldExpression);
        }

        public override bool Equals(RightHandExpression other)
        {
            return Equals(other as FieldExpression);
        }

        /// <summary>
        /// DisplayName is ignored, so two fields with the same type, name and fixed flag are equal
        /// even if they are labelled differently.
        /// </summary>
        public bool Equals(FieldExpression other)
        {
            return (other != null)
                   && Type == other.Type && FieldName == other.FieldName && FixedField == other.FixedField;
        }

        /// <summary>
        /// The hash uses only Type and FieldName, a subset of what Equals compares, so equal fields
        /// always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Type, FieldName);
        }

        /// <summary>
        /// Writes the type code, internal name, display name and fixed flag as four sibling
        /// elements.
        /// </summary>
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Field");
            }
            XmlHelper.AddElement(xmlOut, "Type", (int) Type);
            XmlHelper.AddElement(xmlOut, "FName", FieldName);
            XmlHelper.AddElement(xmlOut, "Name", DisplayName);
            XmlHelper.AddElement(xmlOut, "Fixed", FixedField);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the four elements written by SaveToXml. A missing type reads as 0 and a missing
        /// fixed flag as false.
        /// </summary>
        public static FieldExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
        {
            if (outerTag)
            {
                XmlIn = XmlIn["Field"];
            }
            int type = XmlHelper.LoadElementInt(XmlIn, "Type", 0);
            string fieldName = XmlHelper.LoadElementString(XmlIn, "FName", "");
            string displayName = XmlHelper.LoadElementString(XmlIn, "Name", "");
            // When FName is missing or empty, the internal name is derived from the display name.
            // For example, a Name equal to "Comment1" gives FieldName "C1".
            if (string.IsNullOrEmpty(fieldName))
                fieldName = GetLegacyFieldName(displayName);
            bool fixedField = XmlHelper.LoadElementBool(XmlIn, "Fixed", false);
            return new FieldExpression((FieldType) type, fieldName, displayName, fixedField);
        }
    }

    /// <summary>
    /// A named placeholder on the right side whose ValueExpression holds the current value.
    /// ResolveVariables later replaces the placeholder with that value.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.VariableExpression")]
    public class VariableExpression : RightHandExpression
    {
        [DataMember]
        public string Name;
        [DataMember]
        public ValueExpression Value;
        
        /// <summary>
        /// Creates a type-matched default value: 0, an empty string, or EventType.Event. Any other
        /// FieldType leaves Value null.
        /// </summary>
        public VariableExpression(string name, FieldType type)
        {
            Name = name;
            switch (type)
            {
                case FieldType.Float:
                    Value = new ValueExpression(0f);
                    break;
                case FieldType.Text:
                    Value = new ValueExpression("");
                    break;
                case FieldType.EventType:
                    Value = new ValueExpression(EventType.Event);
                    break;
            }
        }

        public override FieldType GetFieldType()
        {
            return Value.GetFieldType();
        }

        /// <summary>
        /// Copies all three value fields, not only the active one, so the copy's Value compares
        /// equal to the source under ValueExpression.Equals.
        /// </summary>
        public override RightHandExpression Clone()
        {
            var ex = new VariableExpression(Name, Value.Type);
            ex.Value.Float = Value.Float;
            ex.Value.Text = Value.Text;
            ex.Value.EventType = Value.EventType;
            return ex;
        }

        /// <summary>
        /// Compares the name and the value's type only. Two variables with the same name and type
        /// are equal even when their current values differ.
        /// </summary>
        public override bool Equals(RightHandExpression other)
        {
            VariableExpression exp = other as VariableExpression;
            return ((exp != null) && (Name == exp.Name) && (Value.Type == exp.Value.Type));
        }

        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Variable");
            }
            XmlHelper.AddElement(xmlOut, "Name", Name);
            Value.SaveToXml(xmlOut, false);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// The value was saved without its own tag, so it is read from the same element as Name.
        /// The default value built by the constructor is then replaced by the loaded one.
        /// </summary>
        public static VariableExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
        {
            if (outerTag)
            {
                XmlIn = XmlIn["Variable"];
            }
            string name = XmlHelper.LoadElementString(XmlIn, "Name", "");
            ValueExpression val = ValueExpression.LoadFromXml(XmlIn, false);
            VariableExpression var = new VariableExpression(name, val.Type);
            var.Value = val;
            return var;
        }
    }

    /// <summary>
    /// Compares against an aggregate, such as the default Avg, computed over the field and filter
    /// of a SubExpression.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.AggregateExpression")]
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
        /// The aggregate's field type is the type of the field being aggregated.
        /// </summary>
        public override FieldType GetFieldType()
        {
            return Expression.Field.Type;
        }

        public override RightHandExpression Clone()
        {
            AggregateExpression exp = new AggregateExpression();
            exp.Expression = Expression.Clone();
            exp.Type = Type;
            return exp;
        }

        public override bool Equals(RightHandExpression other)
        {
            AggregateExpression exp = other as AggregateExpression;
            return ((exp != null) && (Type == exp.Type) && Expression.Equals(exp.Expression));
        }
                
        /// <summary>
        /// Writes the aggregate type code, then the SubExpression's children inline with no "Sub"
        /// wrapper.
        /// </summary>
        public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Aggragate");
            }
            XmlHelper.AddElement(xmlOut, "Type", (int)Type);
            Expression.SaveToXml(xmlOut, false);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads from the given node directly, which matches the inline layout written by
        /// SaveToXml. A missing Type falls back to Avg.
        /// </summary>
        public static AggregateExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
        {
            return new AggregateExpression { Type = (AggregateType)XmlHelper.LoadElementInt(XmlIn, "Type", (int)AggregateType.Avg),
                                             Expression = SubExpression.LoadFromXml(XmlIn, false) };
        }
    }

    /// <summary>
    /// Describes what an aggregate runs over: a signal source, the field to aggregate, and a
    /// groupable filter expression.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.SubExpression")]
    public class SubExpression : IEquatable<SubExpression>
    {
        [DataMember]
        public SignalExpression Event;
        [DataMember]
        public FieldExpression Field;
        [DataMember]
        public GroupableExpression Expression;
    
        /// <summary>
        /// Defaults are an empty signal, an unnamed Float field and a default binary comparison.
        /// </summary>
        public SubExpression()
        {
            Field = new FieldExpression(FieldType.Float, "");
            Expression = new BinaryExpression();
            Event = new SignalExpression();
        }

        /// <summary>
        /// Starts from a default instance and overwrites each part with a clone of this one's, so
        /// no part is shared with the source.
        /// </summary>
        public SubExpression Clone()
        {
            SubExpression exp = new SubExpression();
            exp.Field = (FieldExpression) Field.Clone();
            exp.Expression = Expression.Clone();
            exp.Event = Event.Clone();
            return exp;
        }

        public bool Equals(SubExpression other)
        {
            return (other != null) && Event.Equals(other.Event) && Field.Equals(other.Field) && Expression.Equals(other.Expression);
        }

        /// <summary>
        /// Variable handling looks only at the filter expression, because the signal and field
        /// cannot hold variables.
        /// </summary>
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
            Expression.ResolveVariables();
        }

        /// <summary>
        /// Each child is written with its own outer tag, so LoadFromXml can find each one by
        /// element name.
        /// </summary>
        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("Sub");
            }
            Event.SaveToXml(xmlOut, true);
            Field.SaveToXml(xmlOut, true);
            Expression.SaveToXml(xmlOut, true);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// The signal and field are read through their own tag lookups, and the filter is loaded by
        /// GroupableExpression.LoadFromXml from the same node.
        /// </summary>
        public static SubExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            if (outerTag)
            {
                xmlIn = xmlIn["Sub"];
            }
            SubExpression ex = new SubExpression();
            ex.Event = SignalExpression.LoadFromXml(xmlIn, true);
            ex.Field = FieldExpression.LoadFromXml(xmlIn, true);
            ex.Expression = GroupableExpression.LoadFromXml(xmlIn);
            return ex;
        }
    }

   
    /// <summary>
    /// Identifies a signal by store name and id. The contract name is "EventQuery.EventExpression",
    /// so serialized data uses that name rather than the class name.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name="EventQuery.EventExpression")]
    public class SignalExpression : IEquatable<SignalExpression>
    {
        [DataMember]
        public string StoreName;
        [DataMember]
        public string Id;

        public SignalExpression()
        {
            StoreName = "";
            Id = "";
        }

        public SignalExpression(string storeName, string id)
        {
            StoreName = storeName;
            Id = id;
        }

        public SignalExpression Clone()
        {
            SignalExpression exp = new SignalExpression();
            exp.StoreName = StoreName;
            exp.Id = Id;
            return exp;
        }

        public bool Equals(SignalExpression other)
        {
            return (other != null) && (StoreName == other.StoreName) && (Id == other.Id);
        }

        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
            {
                xmlOut.WriteStartElement("SigExpr");
            }
            XmlHelper.AddElement(xmlOut, "Store", StoreName);
            XmlHelper.AddElement(xmlOut, "Id", Id);
            if (outerTag)
            {
                xmlOut.WriteEndElement();
            }
        }

        /// <summary>
        /// Looks for a "SigExpr" element first and falls back to an "Event" element. When neither
        /// exists, the result has empty store and id strings.
        /// </summary>
        public static SignalExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            XmlNode configNode = null;
            SignalExpression expr = new SignalExpression();
            if (outerTag)
            {
                configNode = xmlIn["SigExpr"];
                //allow for backward compatibility!
                if (configNode == null)
                {
                    configNode = xmlIn["Event"];
                }
            }
            if (configNode != null)
            {
                expr.StoreName = XmlHelper.LoadElementString(configNode, "Store", "");
                expr.Id = XmlHelper.LoadElementString(configNode, "Id", "");
            }
            return expr;
        }
    }
}
