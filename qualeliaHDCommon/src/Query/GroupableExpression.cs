using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace qualelia.HD.Common.Query
{
	public enum FieldType
	{
		Float,
		Text,
		EventType,
	}

	public enum GroupType
	{
		And,
		Or,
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
	/// Kind of an event, as a value an expression compares with.
	/// </summary>
	public enum EventType
	{
		Event = 0,
	}

	/// <summary>
	/// A condition that can stand in a group: a group itself or a binary comparison. KnownType
	/// lists the concrete kinds so DataContractSerializer can carry them.
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/2004/07/qualelia.HD.Common", Name = "EventQuery.GroupableExpression")]
	[KnownType(typeof(GroupExpression))]
	[KnownType(typeof(BinaryExpression))]
	public abstract class GroupableExpression
	{
		public abstract GroupableExpression Clone();
		public abstract bool Equals(GroupableExpression other);

		public abstract void SaveToXml(XmlWriter xmlOut, bool outerTag);
		public abstract void ResolveVariables();
		public abstract bool ContainsVariables();
		public abstract void AddVariables(List<VariableExpression> variables);
		public abstract bool ContainsFixedFields();
		public abstract bool ContainsEventTypeFilters();
		public abstract void ResolveFixedFields<T>(EvaluationItem<T> evalTreeItem);

		/// <summary>
		/// Reads a child Group, else a child Binary; null when there is neither.
		/// </summary>
		public static GroupableExpression LoadFromXml(XmlNode xmlIn)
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
	/// A node of the tree in which an expression is evaluated: a group node joins the results of
	/// its children with its operator.
	/// </summary>
	public class EvaluationItem<T>
	{
		public EvaluationItem<T> Parent;
		public GroupType Operator;
		public List<EvaluationItem<T>> Children;

		public EvaluationItem(EvaluationItem<T> parent)
		{
			Parent = parent;
		}
	}
}
