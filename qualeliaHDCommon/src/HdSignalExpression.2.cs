/*
 * Models a signal condition as a tree: group nodes combine their children with And or Or, and leaf
 * binary nodes compare a signal on the left with a constant or another signal on the right. Each
 * node type has its own Clone, structural Equals and a SaveToXml/LoadFromXml pair. Loading picks
 * the node type from child element names: Group, Binary, Value and Signal. HdSignalExpression only
 * wraps the root, which may be null. BinaryOperator also supplies the operator lists that a caller
 * can offer for each signal type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    [DataContract]
    public class HdSignalExpression : IEquatable<HdSignalExpression>
    {
        /// <summary>
        /// Root of the tree; null means no condition, and both saving and equality handle that case
        /// explicitly.
        /// </summary>
        [DataMember]
        public GroupableExpression Expression;

        public HdSignalExpression()
        {
            Expression = null;
        }

        public HdSignalExpression Clone()
        {
            HdSignalExpression rsl = new HdSignalExpression();
            // Deep copy: each node clones its own children, so edits to the copy never reach this
            // tree.
            rsl.Expression = Expression == null ? null : Expression.Clone();

            return rsl;
        }

        public bool Equals(HdSignalExpression other)
        {
            // Two wrappers are equal when both roots are null or when the roots compare equal node
            // by node.
            if (Expression != null)
                return Expression.Equals(other.Expression);

            return other.Expression == null;
        }

        public static HdSignalExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
        {
            // With outerTag the node passed in is the parent, and the HdSignalExpression child is
            // looked up by name; without it the node is already that element.
            if (outerTag)
                xmlIn = xmlIn["HdSignalExpression"];

            HdSignalExpression rsl = new HdSignalExpression();
            // The wrapper gets a null root when the element has neither a Group nor a Binary
            // child.
            rsl.Expression = GroupableExpression.LoadFromXml(xmlIn);
            return rsl;
        }

        public void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
        {
            if (outerTag)
                xmlOut.WriteStartElement("HdSignalExpression");

            // A null root writes nothing inside the element, which LoadFromXml reads back as a
            // null root.
            if (Expression != null)
                Expression.SaveToXml(xmlOut, true);

            if (outerTag) xmlOut.WriteEndElement();
        }

        /// <summary>
        /// The KnownType attributes let the data contract serializer carry GroupExpression and
        /// BinaryExpression where a GroupableExpression is declared; a new subtype needs its own
        /// attribute here.
        /// </summary>
        [DataContract]
        [KnownType(typeof(GroupExpression))]
        [KnownType(typeof(BinaryExpression))]
        public abstract class GroupableExpression : IEquatable<GroupableExpression>
        {
            public abstract GroupableExpression Clone();
            public abstract bool Equals(GroupableExpression other);
            public abstract void SaveToXml(XmlTextWriter xmlOut, bool outerTag);

            public static GroupableExpression LoadFromXml(XmlNode xmlIn)
            {
                // A Group child is checked before a Binary child, so when both exist only the
                // group is loaded.
                XmlNode node = xmlIn.SelectSingleNode("child::Group");
                if (node != null)
                    return GroupExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Binary");
                if (node != null)
                    return BinaryExpression.LoadFromXml(node, false);

                return null;
            }
        }

        [DataContract]
        public class GroupExpression : GroupableExpression
        {
            [DataMember]
            public GroupType Type;

            /// <summary>
            /// Children are compared by position in Equals, so their order is part of a group's
            /// identity.
            /// </summary>
            [DataMember]
            public List<GroupableExpression> Expressions;

            public GroupExpression()
                : base()
            {
                // A new group is an empty And group.
                Type = GroupType.And;
                Expressions = new List<GroupableExpression>();
            }

            public override GroupableExpression Clone()
            {
                GroupExpression rsl = new GroupExpression();
                rsl.Type = Type;

                foreach (GroupableExpression c in Expressions)
                    rsl.Expressions.Add(c.Clone());

                return rsl;
            }


            public override bool Equals(GroupableExpression other)
            {
                GroupExpression group = other as GroupExpression;

                // Groups are equal only with the same type and child count, and each child equal
                // to the one at the same index; a group compared with a binary node is never
                // equal.
                if (group != null && Type == group.Type && Expressions.Count == group.Expressions.Count)
                {
                    for (int i = 0; i < Expressions.Count; i++)
                    {
                        if (!Expressions[i].Equals(group.Expressions[i]))
                            return false;
                    }
                    return true;
                }

                return false;
            }

            public override void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Group");

                // The type is stored as its integer value, so reordering GroupType members changes
                // how saved files are read.
                XmlHelper.AddElement(xmlOut, "Type", (int)Type);

                // Each child writes its own Group or Binary wrapper element, which is what the
                // loader searches for.
                foreach (GroupableExpression c in Expressions)
                    c.SaveToXml(xmlOut, true);

                if (outerTag) xmlOut.WriteEndElement();
            }

            public static new GroupExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Group"];

                GroupExpression rsl = new GroupExpression();

                rsl.Type = (GroupType)XmlHelper.LoadElementInt(xmlIn, "Type");

                // All Group children are added first and then all Binary children, whatever their
                // order in the file; a file holding Binary then Group loads as Group then Binary.
                XmlNodeList nodes = xmlIn.SelectNodes("child::Group");
                foreach (XmlNode node in nodes)
                    rsl.Expressions.Add(GroupExpression.LoadFromXml(node, false));

                nodes = xmlIn.SelectNodes("child::Binary");
                foreach (XmlNode node in nodes)
                    rsl.Expressions.Add(BinaryExpression.LoadFromXml(node, false));

                return rsl;
            }
        }

        [DataContract]
        public class BinaryOperator : IEquatable<BinaryOperator>
        {
            /// <summary>
            /// The analog, digital and text lists are shared static instances handed to every
            /// caller, so a caller that modifies one changes it for all.
            /// </summary>
            static List<OperatorType> analogTypes = new List<OperatorType>() 
            {
                OperatorType.Equals,
                OperatorType.NotEquals,
                OperatorType.Greater,
                OperatorType.GreaterOrEqual,
                OperatorType.Less,
                OperatorType.LessOrEqual
            };

            static List<OperatorType> digitalTypes = new List<OperatorType>() 
            {
                OperatorType.Equals,
                OperatorType.NotEquals
            };

            /// <summary>
            /// Includes the negated text operators, which GetSupportedTextTypes adds only when the
            /// reader reports ComputedValue.
            /// </summary>
            static List<OperatorType> textTypes = new List<OperatorType>() 
            {
                OperatorType.Equals,
                OperatorType.NotEquals,
                OperatorType.Contains,
                OperatorType.BeginsWith,
                OperatorType.EndsWith,
                OperatorType.NotContains,
                OperatorType.NotBeginsWith,
                OperatorType.NotEndsWith
            };

            public static List<OperatorType> GetSupportedAnalogTypes(List<ReaderFeature> supportedFeatures)
            {
                return analogTypes;
            }

            public static List<OperatorType> GetSupportedDigitalTypes(List<ReaderFeature> supportedFeatures)
            {
                return digitalTypes;
            }

            /// <summary>
            /// Builds a new list on each call: the five base text operators, plus NotBeginsWith,
            /// NotEndsWith and NotContains when the features include ComputedValue.
            /// supportedFeatures must not be null.
            /// </summary>
            public static List<OperatorType> GetSupportedTextTypes(List<ReaderFeature> supportedFeatures)
            {
                List<OperatorType> ops = new List<OperatorType>() 
                {
                    OperatorType.Equals,
                    OperatorType.NotEquals,
                    OperatorType.Contains,
                    OperatorType.BeginsWith,
                    OperatorType.EndsWith
                };
                if (supportedFeatures.Contains(ReaderFeature.ComputedValue))
                    ops.AddRange(new List<OperatorType>() { OperatorType.NotBeginsWith, OperatorType.NotEndsWith, OperatorType.NotContains });

                return ops;
            }

            /// <summary>
            /// Ignores reader features, unlike the GetSupported methods; an unknown signal type
            /// gets a new empty list.
            /// </summary>
            public static List<OperatorType> GetTypes(SignalType type)
            {
                switch (type)
                {
                    case SignalType.Analog: return analogTypes;
                    case SignalType.Digital: return digitalTypes;
                    case SignalType.Text: return textTypes;
                    default: return new List<OperatorType>();
                }
            }

            /// <summary>
            /// True only for the three positive text-matching operators; the negated ones return
            /// false.
            /// </summary>
            public static bool DisplayAsText(OperatorType type)
            {
                return type == OperatorType.Contains || type == OperatorType.BeginsWith || type == OperatorType.EndsWith;
            }

            [DataMember]
            public OperatorType Type;

            public BinaryOperator()
            {
                Type = OperatorType.Equals;
            }

            public BinaryOperator(OperatorType type)
            {
                Type = type;
            }

            /// <summary>
            /// Equal when the other operator is non-null and has the same type.
            /// </summary>
            public bool Equals(BinaryOperator other)
            {
                return other != null && Type == other.Type;
            }
        }

        [DataContract]
        public class BinaryExpression : GroupableExpression
        {
            [DataMember]
            public SignalExpression Left;

            [DataMember]
            public BinaryOperator Operator;

            [DataMember]
            public RightHandExpression Right;

            public BinaryExpression()
                : base()
            {
                // A new binary node compares an analog signal with the analog constant 0.
                Left = new SignalExpression(SignalType.Analog);
                Operator = new BinaryOperator();
                Right = ValueExpression.Create(SignalType.Analog);
            }

            public override GroupableExpression Clone()
            {
                BinaryExpression rsl = new BinaryExpression();
                // Right is cloned through its own override, so it stays a value or a signal as
                // before.
                rsl.Right = Right.Clone();
                rsl.Left = Left.Clone() as SignalExpression;
                rsl.Operator = new BinaryOperator(Operator.Type);
                return rsl;
            }

            public override bool Equals(GroupableExpression other)
            {
                BinaryExpression bin = other as BinaryExpression;

                // Equal only when the left signal, the operator and the right side all match.
                return bin != null && Left.Equals(bin.Left) && Operator.Equals(bin.Operator) && Right.Equals(bin.Right);
            }

            public override void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Binary");

                // Left is written inside a Left element without its own Signal tag, matching
                // LoadFromXml, which reads it with outerTag false.
                xmlOut.WriteStartElement("Left");
                Left.SaveToXml(xmlOut, false);
                xmlOut.WriteEndElement();

                // The operator is stored as an integer, so OperatorType members must keep their
                // order.
                XmlHelper.AddElement(xmlOut, "Operator", (int)Operator.Type);

                // Right writes its own Value or Signal wrapper, which tells the loader which type
                // to build.
                Right.SaveToXml(xmlOut, true);

                if (outerTag) xmlOut.WriteEndElement();
            }

            public static new BinaryExpression LoadFromXml(XmlNode xmlIn, bool outerTag)
            {
                if (outerTag)
                    xmlIn = xmlIn["Binary"];

                BinaryExpression rsl = new BinaryExpression();

                XmlNode node = xmlIn["Left"];
                rsl.Left = SignalExpression.LoadFromXml(node, false);
                rsl.Operator.Type = (OperatorType)XmlHelper.LoadElementInt(xmlIn, "Operator");

                // If neither Value nor Signal is present, Right keeps the constructor's analog 0;
                // if both are present, Signal is read last and wins.
                node = xmlIn.SelectSingleNode("child::Value");
                if (node != null)
                    rsl.Right = ValueExpression.LoadFromXml(node, false);

                node = xmlIn.SelectSingleNode("child::Signal");
                if (node != null)
                    rsl.Right = SignalExpression.LoadFromXml(node, false);

                return rsl;
            }
        }

        /// <summary>
        /// As with GroupableExpression, these KnownType attributes let fields typed as
        /// RightHandExpression carry either subclass through the serializer.
        /// </summary>
        [DataContract]
        [KnownType(typeof(ValueExpression))]
        [KnownType(typeof(SignalExpression))]
        public abstract class RightHandExpression : IEquatable<RightHandExpression>
        {
            public abstract SignalType GetSignalType();
            public abstract RightHandExpression Clone();
            public abstract bool Equals(RightHandExpression other);
            public abstract void SaveToXml(XmlTextWriter xmlOut, bool outerTag);
        }

        [DataContract]
        public class SignalExpression : RightHandExpression
        {
            /// <summary>
            /// Names the referenced signal; the one-argument constructor sets a placeholder text
            /// taken from resources.
            /// </summary>
            [DataMember]
            public string Id;

            [DataMember]
            public SignalType Type;

            public SignalExpression(SignalType type)
            {
                Type = type;
                Id = Properties.Resources.NewValueSignal;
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

            public override bool Equals(RightHandExpression other)
            {
                SignalExpression signal = other as SignalExpression;

                // Id uses ordinal string equality, so ids that differ only in case make the
                // signals unequal.
                return signal != null && Type == signal.Type && Id == signal.Id;
            }

            public override void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Signal");

                XmlHelper.AddElement(xmlOut, "Id", Id);
                XmlHelper.AddElement(xmlOut, "Type", (int)Type);

                if (outerTag) xmlOut.WriteEndElement();
            }

            public new static SignalExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
            {
                if (outerTag)
                    XmlIn = XmlIn["Signal"];

                // The type is read back as an integer, and a value outside SignalType still casts
                // without error.
                int type = XmlHelper.LoadElementInt(XmlIn, "Type");
                string id = XmlHelper.LoadElementString(XmlIn, "Id");

                return new SignalExpression((SignalType)type, id);
            }
        }

        [DataContract]
        public class ValueExpression : RightHandExpression
        {
            /// <summary>
            /// Default constant for each type: 0.0 for analog, false for digital, and a resource
            /// text for text and any other type.
            /// </summary>
            public static ValueExpression Create(SignalType type)
            {
                switch (type)
                {
                    case SignalType.Analog: return new ValueExpression(0.0f);
                    case SignalType.Digital: return new ValueExpression(false);
                    default: return new ValueExpression(Properties.Resources.NewValueText);
                }
            }

            [DataMember]
            public SignalType Type;

            /// <summary>
            /// Holds analog values and also digital ones, where true is 1 and false is 0; Text is
            /// used only for the text type.
            /// </summary>
            [DataMember]
            public float Float;

            [DataMember]
            public string Text;

            public ValueExpression(float value)
            {
                Type = SignalType.Analog;
                Float = value;
            }

            public ValueExpression(bool value)
            {
                Type = SignalType.Digital;
                Float = ((value) ? 1 : 0);
            }

            public ValueExpression(string value)
            {
                Type = SignalType.Text;
                Text = value;
            }

            /// <summary>
            /// Any nonzero Float reads as true, so 0.5 gives true; setting the property stores
            /// exactly 1 or 0.
            /// </summary>
            public bool Bool
            {
                get { return Float != 0; }
                set { Float = (value) ? 1 : 0; }
            }

            public override SignalType GetSignalType()
            {
                return Type;
            }

            public override RightHandExpression Clone()
            {
                // Digital values are rebuilt from Float != 0, so a digital Float of 2 clones as 1.
                // Analog and digital clones leave Text null, and text clones leave Float at 0.
                switch (Type)
                {
                    case SignalType.Analog: return new ValueExpression(Float);
                    case SignalType.Digital: return new ValueExpression(Float != 0);
                    default: return new ValueExpression(Text);
                }
            }

            public override bool Equals(RightHandExpression other)
            {
                ValueExpression value = other as ValueExpression;

                // All three fields are compared, including the one the type does not use, so a
                // digital value with stray Text differs from one without it.
                return value != null && Type == value.Type && Float == value.Float && Text == value.Text;
            }

            public override void SaveToXml(XmlTextWriter xmlOut, bool outerTag)
            {
                if (outerTag)
                    xmlOut.WriteStartElement("Value");

                XmlHelper.AddElement(xmlOut, "Type", (int)Type);

                // Only the field the type uses is written; a digital value is saved as the number
                // 1 or 0 under Digital.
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

            public new static ValueExpression LoadFromXml(XmlNode XmlIn, bool outerTag)
            {
                if (outerTag)
                    XmlIn = XmlIn["Value"];

                SignalType type = (SignalType)XmlHelper.LoadElementInt(XmlIn, "Type");

                // Any type other than Analog or Digital, including out-of-range numbers, is loaded
                // as text.
                switch (type)
                {
                    case SignalType.Analog:
                        return new ValueExpression((float)XmlHelper.LoadElementDouble(XmlIn, "Analog"));
                    case SignalType.Digital:
                        return new ValueExpression(XmlHelper.LoadElementDouble(XmlIn, "Digital") != 0);
                    default:
                        return new ValueExpression(XmlHelper.LoadElementString(XmlIn, "Text"));
                }
            }
        }

        /// <summary>
        /// SaveToXml writes the integer values of these enums, so members must not be reordered or
        /// have new members inserted between them.
        /// </summary>
        public enum SignalType
        {
            Analog,
            Digital,
            Text
        }

        public enum GroupType
        {
            And,
            Or
        }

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
    }
}
