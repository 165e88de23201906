/*
 * Models a condition over signals as a tree. GroupExpression nodes join their children with And or
 * Or, and each BinaryExpression leaf compares a signal on the left with either a constant
 * ValueExpression or another SignalExpression on the right, using a BinaryOperator.
 * HdSignalExpression wraps the root node, which may be null. Every node type supplies a deep
 * Clone, a structural Equals and paired XML save and load methods. When loading, the element name
 * decides which subclass is built: Group, Binary, Value or Signal. BinaryOperator also lists which
 * operators apply to each signal type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using qualelia.HD.Common.Properties;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSignalExpression : IEquatable<HdSignalExpression>
    {
        /// <summary>
        /// The XML stores this enum as an int, so reordering its members changes how saved files
        /// are read: And is 0 and Or is 1.
        /// </summary>
        public enum GroupType
        {
            And,
            Or
        }

        /// <summary>
        /// This enum is saved as an int, with Analog as 0. It is also the fallback when a Type
        /// element is missing.
        /// </summary>
        public enum SignalType
        {
            Analog,
            Digital,
            Text
        }

        /// <summary>
        /// This enum is saved as an int in the Operator element, and 0 (Equals) is the fallback on
        /// load. New members should therefore be added at the end.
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
            NotEndsWith,
        }

        /// <summary>
        /// A null Expression stands for an empty condition. SaveToXml then writes nothing for it,
        /// and LoadFromXml returns it when no Group or Binary child exists.
        /// </summary>
        [DataMember] public GroupableExpression Expression;

        public HdSignalExpression()
        {
            Expression = null;
        }

        /// <summary>
        /// Deep copy of the tree, in which a null root stays null.
        /// </summary>
        public HdSignalExpression Clone()
        {
            return new HdSignalExpression
            {
                Expression = Expression?.Clone()
            };
        }

        /// <summary>
        /// other is dereferenced without a null check, so callers must pass an instance.
        /// </summary>
        public bool Equals(HdSignalExpression other)
        {
            if (Expression != null)
                return Expression.Equals(other.Expression);
            else
                return other.Expression == null;
        }

        /// <summary>
        /// The root is looked for among the direct children of xmlIn, or of the HdSignalExpression
        /// element when outerTag is set.
        /// </summary>
        public static HdSignalExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            if (outerTag)
                xmlIn = xmlIn["HdSignalExpression"];

            return new HdSignalExpression
            {
                Expression = GroupableExpression.LoadFromXml(xmlIn)
            };
        }

        public void SaveToXml(XmlWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("HdSignalExpression");

            // The root is written with its own Group or Binary tag, which is what
            // GroupableExpression.LoadFromXml looks for.
            if (Expression != null)
                Expression.SaveToXml(xmlOut, true);

            if (outerTag)
                xmlOut.WriteEndElement();
        }

        /// <summary>
        /// The KnownType attributes let contract serialization restore the concrete subclass behind
        /// this abstract type.
        /// </summary>
        [DataContract]
        [KnownType(typeof(GroupExpression))]
        [KnownType(typeof(BinaryExpression))]
        public abstract class GroupableExpression : IEquatable<GroupableExpression>
        {
            public abstract GroupableExpression Clone();
            public abstract bool Equals(GroupableExpression other);
            public abstract void SaveToXml(XmlWriter xmlOut, bool outerTag);

            /// <summary>
            /// A Group child is checked first, so it wins if a node has both kinds of child. Only
            /// the first matching child is used, and null is returned when there is neither.
            /// </summary>
            public static GroupableExpression LoadFromXml(XmlNode xmlIn)
            {
                XmlNode n;
                n = xmlIn.SelectSingleNode("child::Group");
                if (n != null) return GroupExpression.LoadFromXml(n, false);
                n = xmlIn.SelectSingleNode("child::Binary");
                if (n != null) return BinaryExpression.LoadFromXml(n, false);

                return null;
            }
        }

        /// <summary>
        /// An inner node whose children are combined according to Type.
        /// </summary>
        [DataContract]
        public class GroupExpression : GroupableExpression
        {
            [DataMember] public GroupType Type;
            /// <summary>
            /// The order of this list matters, because Equals compares its children by position.
            /// </summary>
            [DataMember] public List<GroupableExpression> Expressions;

            public GroupExpression()
            {
                Type = GroupType.And;
                Expressions = new List<GroupableExpression>();
            }

            /// <summary>
            /// Each child is cloned recursively, so the copy shares no nodes with the original.
            /// </summary>
            public override GroupableExpression Clone()
            {
                var ge = new GroupExpression();
                ge.Type = Type;
                foreach (GroupableExpression exp in Expressions)
                    ge.Expressions.Add(exp.Clone());
                return ge;
            }

            /// <summary>
            /// Comparison depends on order: And(a, b) does not equal And(b, a). A BinaryExpression,
            /// or null, never equals a group.
            /// </summary>
            public override bool Equals(GroupableExpression other)
            {
                GroupExpression otherAsGroup = other as GroupExpression;
                if (otherAsGroup == null || Type != otherAsGroup.Type || Expressions.Count != otherAsGroup.Expressions.Count)
                    return false;

                for (int i = 0; i < Expressions.Count; ++i)
                {
                    if (!Expressions[i].Equals(otherAsGroup.Expressions[i]))
                        return false;
                }

                return true;
            }

            public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Group");

                // The group type is written before the children, and the loader reads it by name,
                // so the loader does not depend on this order.
                XmlHelper.AddElement(xmlOut, "Type", (int)Type);

                // Each child writes its own Group or Binary tag, which lets the loader tell nested
                // groups from leaves.
                foreach (GroupableExpression expression in Expressions)
                    expression.SaveToXml(xmlOut, true);

                if (outerTag)
                    xmlOut.WriteEndElement();
            }

            public static GroupExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Group"];
                var ge = new GroupExpression();
                // A missing Type element reads as 0, which is And.
                ge.Type = (GroupType)XmlHelper.LoadElementInt(xmlIn, "Type", 0);
                // Group and Binary children are read in their saved order, which Equals compares
                // by position.
                foreach (XmlNode n in xmlIn.SelectNodes("child::Group | child::Binary"))
                    if (n.Name == "Group")
                        ge.Expressions.Add(LoadFromXml(n, false));
                    else
                        ge.Expressions.Add(BinaryExpression.LoadFromXml(n, false));

                return ge;
            }
        }

        /// <summary>
        /// Holds the comparison operator of a leaf and provides the operator lists for each signal
        /// type.
        /// </summary>
        [DataContract]
        public class BinaryOperator : IEquatable<BinaryOperator>
        {
            /// <summary>
            /// GetTypes and GetSupportedAnalogTypes return this same instance on every call, so a
            /// caller that modifies the result changes it for every later caller.
            /// </summary>
            private static readonly List<OperatorType> analogTypes = new List<OperatorType>
            {
                OperatorType.Equals, OperatorType.NotEquals,
                OperatorType.Greater, OperatorType.GreaterOrEqual,
                OperatorType.Less, OperatorType.LessOrEqual
            };

            private static readonly List<OperatorType> digitalTypes = new List<OperatorType>
            {
                OperatorType.Equals, OperatorType.NotEquals
            };

            /// <summary>
            /// This is the full text list used by GetTypes. GetSupportedTextTypes builds its own
            /// list instead of using this one.
            /// </summary>
            private static readonly List<OperatorType> textTypes = new List<OperatorType>
            {
                OperatorType.Equals, OperatorType.NotEquals,
                OperatorType.Contains, OperatorType.BeginsWith, OperatorType.EndsWith,
                OperatorType.NotContains, OperatorType.NotBeginsWith, OperatorType.NotEndsWith
            };

            /// <summary>
            /// The feature list is ignored, so the analog operators are always all six.
            /// </summary>
            public static List<OperatorType> GetSupportedAnalogTypes(List<ReaderFeature> supportedFeatures)
            {
                return analogTypes;
            }

            /// <summary>
            /// The feature list is ignored, so only Equals and NotEquals are returned.
            /// </summary>
            public static List<OperatorType> GetSupportedDigitalTypes(List<ReaderFeature> supportedFeatures)
            {
                return digitalTypes;
            }

            /// <summary>
            /// A new list is built on each call. Without the ComputedValue feature it holds 5
            /// operators, and with it the three negated forms are appended for a total of 8.
            /// supportedFeatures must be non-null, because Contains is called on it.
            /// </summary>
            public static List<OperatorType> GetSupportedTextTypes(List<ReaderFeature> supportedFeatures)
            {
                var res = new List<OperatorType>
                {
                    OperatorType.Equals, OperatorType.NotEquals,
                    OperatorType.Contains, OperatorType.BeginsWith, OperatorType.EndsWith,

                };

                if(supportedFeatures.Contains(ReaderFeature.ComputedValue))
                    res.AddRange(new List<OperatorType> { OperatorType.NotBeginsWith, OperatorType.NotEndsWith, OperatorType.NotContains });

                return res;
            }

            /// <summary>
            /// Unlike the GetSupported methods, this returns the full lists with no feature check.
            /// An undefined enum value gets a new empty list.
            /// </summary>
            public static List<OperatorType> GetTypes(SignalType type)
            {
                switch (type)
                {
                    case SignalType.Analog:
                        return analogTypes;
                    case SignalType.Digital:
                        return digitalTypes;
                    case SignalType.Text:
                        return textTypes;
                    default:
                        return new List<OperatorType>();
                }
            }

            /// <summary>
            /// Returns true only for Contains, BeginsWith and EndsWith. Their negated forms and all
            /// comparison operators return false.
            /// </summary>
            public static bool DisplayAsText(OperatorType type)
            {
                switch (type)
                {
                    case OperatorType.Contains:
                    case OperatorType.BeginsWith:
                    case OperatorType.EndsWith:
                        return true;
                    default:
                        return false;
                }
            }

            [DataMember] public OperatorType Type;

            public BinaryOperator()
            {
                Type = OperatorType.Equals;
            }

            public BinaryOperator(OperatorType type)
            {
                Type = type;
            }

            public bool Equals(BinaryOperator other)
            {
                return other != null && Type == other.Type;
            }
        }

        /// <summary>
        /// The leaf node: Left Operator Right.
        /// </summary>
        [DataContract]
        public class BinaryExpression : GroupableExpression
        {
            [DataMember] public SignalExpression Left;
            [DataMember] public BinaryOperator Operator;
            [DataMember] public RightHandExpression Right;

            /// <summary>
            /// The default leaf is an analog signal with a placeholder id, compared with Equals to
            /// the constant 0.
            /// </summary>
            public BinaryExpression()
            {
                Left = new SignalExpression(SignalType.Analog);
                Operator = new BinaryOperator();
                Right = ValueExpression.Create(SignalType.Analog);
            }

            /// <summary>
            /// Left.Clone is declared to return RightHandExpression, so the result is cast back to
            /// SignalExpression.
            /// </summary>
            public override GroupableExpression Clone()
            {
                return new BinaryExpression
                {
                    Right = Right.Clone(),
                    Left = Left.Clone() as SignalExpression,
                    Operator = new BinaryOperator(Operator.Type)
                };
            }

            public override bool Equals(GroupableExpression other)
            {
                var otherAsBinary = other as BinaryExpression;
                return otherAsBinary != null && Left.Equals(otherAsBinary.Left)
                       && Operator.Equals(otherAsBinary.Operator) && Right.Equals(otherAsBinary.Right);
            }

            /// <summary>
            /// Left is written without a Signal tag, wrapped in a Left element. Right writes its
            /// own Value or Signal tag, which is how the loader tells a constant from a signal.
            /// </summary>
            public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
            {
                if (outerTag) xmlOut.WriteStartElement("Binary");
                xmlOut.WriteStartElement("Left");
                Left.SaveToXml(xmlOut, false);
                xmlOut.WriteEndElement();

                XmlHelper.AddElement(xmlOut, "Operator", (int)Operator.Type);
                Right.SaveToXml(xmlOut, true);

                if (outerTag) xmlOut.WriteEndElement();
            }

            public static BinaryExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Binary"];

                var be = new BinaryExpression();

                XmlNode n;
                n = xmlIn["Left"];
                // Left is read from the Left element's own children, which matches SaveToXml
                // writing it with outerTag false.
                be.Left = SignalExpression.LoadFromXml(n, false);

                // A missing Operator element reads as 0, which is Equals.
                be.Operator.Type = (OperatorType)XmlHelper.LoadElementInt(xmlIn, "Operator", 0);

                // If neither Value nor Signal is present, Right keeps the constructor's analog
                // constant 0. If both are present, Signal is read last and wins.
                n = xmlIn.SelectSingleNode("child::Value");
                if (n != null) be.Right = ValueExpression.LoadFromXml(n, false);
                n = xmlIn.SelectSingleNode("child::Signal");
                if (n != null) be.Right = SignalExpression.LoadFromXml(n, false);

                return be;
            }
        }

        /// <summary>
        /// Anything that can appear on the right of a comparison. GetSignalType reports the type of
        /// the value or signal.
        /// </summary>
        [DataContract]
        [KnownType(typeof(ValueExpression))]
        [KnownType(typeof(SignalExpression))]
        public abstract class RightHandExpression : IEquatable<RightHandExpression>
        {
            public abstract SignalType GetSignalType();
            public abstract RightHandExpression Clone();
            public abstract bool Equals(RightHandExpression other);
            public abstract void SaveToXml(XmlWriter xmlOut, bool outerTag);
        }

        [DataContract]
        public class SignalExpression : RightHandExpression
        {
            /// <summary>
            /// Ids are compared with ordinal string equality in Equals.
            /// </summary>
            [DataMember] public string Id;
            [DataMember] public SignalType Type;

            /// <summary>
            /// The id starts as a placeholder string from the resources, to be replaced later.
            /// </summary>
            public SignalExpression(SignalType type)
            {
                Type = type;
                Id = Resources.NewValueSignal;
            }

            public SignalExpression(SignalType type, string id)
            {
                Type = type;
                Id = id;
            }

            public override SignalType GetSignalType()
            {
                return Type;
            }

            public override RightHandExpression Clone()
            {
                return new SignalExpression(Type, Id);
            }

            /// <summary>
            /// Two signals are equal only if both their type and their id match. A ValueExpression
            /// never equals a signal.
            /// </summary>
            public override bool Equals(RightHandExpression other)
            {
                var otherAsSignal = other as SignalExpression;
                return otherAsSignal != null && Type == otherAsSignal.Type && Id == otherAsSignal.Id;
            }

            public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
            {
                if (outerTag) xmlOut.WriteStartElement("Signal");

                XmlHelper.AddElement(xmlOut, "Id", Id);
                XmlHelper.AddElement(xmlOut, "Type", (int) Type);

                if (outerTag) xmlOut.WriteEndElement();
            }

            /// <summary>
            /// A missing Type element gives Analog, and a missing Id element gives an empty string.
            /// </summary>
            public static SignalExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
            {
                if (outerTag) XmlIn = XmlIn["Signal"];

                int type = XmlHelper.LoadElementInt(XmlIn, "Type", 0);
                string id = XmlHelper.LoadElementString(XmlIn, "Id", "");

                return new SignalExpression((SignalType)type, id);
            }
        }

        /// <summary>
        /// A constant operand. Float holds analog values and also digital ones as 1 or 0, while
        /// Text is set only for text values.
        /// </summary>
        [DataContract]
        public class ValueExpression : RightHandExpression
        {
            [DataMember] public SignalType Type;

            [DataMember] public float Float;

            [DataMember] public string Text;

            /// <summary>
            /// Any type that is not Analog or Digital gets a text value from the resource
            /// placeholder.
            /// </summary>
            public static ValueExpression Create(SignalType type)
            {
                switch (type)
                {
                    case SignalType.Analog:
                        return new ValueExpression(0);
                    case SignalType.Digital:
                        return new ValueExpression(false);
                    default:
                        return new ValueExpression(Resources.NewValueText);
                }
            }

            public ValueExpression(float value)
            {
                Type = SignalType.Analog;
                Float = value;
            }

            /// <summary>
            /// A digital value is stored as 1 or 0 in Float, so Bool and Equals work on the same
            /// field.
            /// </summary>
            public ValueExpression(bool value)
            {
                Type = SignalType.Digital;
                Float = value ? 1 : 0;
            }

            public ValueExpression(string value)
            {
                Type = SignalType.Text;
                Text = value;
            }

            /// <summary>
            /// The getter treats any nonzero Float as true, and the setter always stores exactly 1
            /// or 0.
            /// </summary>
            public bool Bool
            {
                get { return Float != 0; }
                set { Float = value ? 1 : 0; }
            }

            public override SignalType GetSignalType()
            {
                return Type;
            }

            /// <summary>
            /// Cloning a digital value normalizes it: a Float of 0.5 becomes true, which is stored
            /// as 1.
            /// </summary>
            public override RightHandExpression Clone()
            {
                switch (Type)
                {
                    case SignalType.Analog:
                        return new ValueExpression(Float);
                    case SignalType.Digital:
                        return new ValueExpression(Float != 0);
                    default:
                        return new ValueExpression(Text);
                }
            }

            /// <summary>
            /// Text is null for analog and digital values built by the constructors, so in practice
            /// only the field that matters for the type differs. Float is compared exactly.
            /// </summary>
            public override bool Equals(RightHandExpression other)
            {
                var otherAsValue = other as ValueExpression;
                return otherAsValue != null && Type == otherAsValue.Type &&
                       Float == otherAsValue.Float && Text == otherAsValue.Text;
            }

            /// <summary>
            /// Only the field that matches Type is written, under the Analog, Digital or Text
            /// element.
            /// </summary>
            public override void SaveToXml(XmlWriter xmlOut, bool outerTag)
            {
                if (outerTag) xmlOut.WriteStartElement("Value");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);
                switch (Type)
                {
                    case SignalType.Analog:
                        XmlHelper.AddElement(xmlOut, "Analog", (double)Float);
                        break;
                    case SignalType.Digital:
                        XmlHelper.AddElement(xmlOut, "Digital", (double)Float);
                        break;
                    default:
                        XmlHelper.AddElement(xmlOut, "Text", Text);
                        break;
                }
                if (outerTag) xmlOut.WriteEndElement();
            }

            public static ValueExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
            {
                if (outerTag) XmlIn = XmlIn["Value"];

                var t = (SignalType)XmlHelper.LoadElementInt(XmlIn, "Type", 0);

                // A digital value counts as true when it reads as anything other than 0. For
                // example, 0.5 becomes true and is stored as 1. Any Type other than Analog or
                // Digital is read as text.
                switch (t)
                {
                    case SignalType.Analog:
                        return new ValueExpression((float)XmlHelper.LoadElementDouble(XmlIn, "Analog", 0));
                    case SignalType.Digital:
                        return new ValueExpression(XmlHelper.LoadElementDouble(XmlIn, "Digital", 0) != 0);
                    default:
                        return new ValueExpression(XmlHelper.LoadElementString(XmlIn, "Text", ""));
                }
            }
        }
    }
}
