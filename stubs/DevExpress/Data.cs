// Stands in for DevExpress.Data and DevExpress.Data.Filtering (sort orders, summaries, unbound columns, filter criteria).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }

	public enum UnboundColumnType { Bound, String, Object }

	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

	public enum CustomSummaryProcess { Start, Calculate, Finalize }

	public class CustomSummaryEventArgs : EventArgs
	{
		public CustomSummaryProcess SummaryProcess { get; set; }
		public object FieldValue { get; set; }
		public object TotalValue { get; set; }
		public bool TotalValueReady { get; set; }
		public object Item { get; set; }
	}

	public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

	public class SelectionChangedEventArgs : EventArgs
	{
	}

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

	public class SubstituteFilterEventArgs : EventArgs
	{
		public Filtering.CriteriaOperator Filter { get; set; }
	}
}

namespace DevExpress.Data.Filtering
{
	public enum BinaryOperatorType { Equal, NotEqual, Like }

	public enum GroupOperatorType { And, Or }

	/// <summary>A filter expression; rows are kept when it evaluates to true.</summary>
	public abstract class CriteriaOperator
	{
		internal abstract object Evaluate(Func<string, object> field);

		internal bool Fit(Func<string, object> field)
		{
			return Evaluate(field) is bool b && b;
		}

		internal static int Compare(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (a.GetType() != b.GetType())
			{
				try
				{
					b = Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
				}
			}
			return Comparer.Default.Compare(a, b);
		}

		/// <summary>Reads "[Field] = value" and "[Field] &lt;&gt; value" terms joined by And, e.g. "[Found] = True".</summary>
		internal static CriteriaOperator Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				return null;
			// Only = and <> terms joined by " And " written in that case are understood; Or, Not,
			// parentheses and functions are not, and a text that does not start with a [Field]
			// followed by = or <> throws FormatException, whereas DevExpress's
			// CriteriaOperator.Parse reads its whole criteria language.
			var parts = text.Split(new[] { " And " }, StringSplitOptions.None);
			if (parts.Length > 1)
				return new GroupOperator(GroupOperatorType.And, parts.Select(Parse));
			text = text.Trim();
			int close = text.IndexOf(']');
			if (!text.StartsWith("[") || close < 0)
				throw new FormatException("Cannot parse filter: " + text);
			string field = text.Substring(1, close - 1);
			string rest = text.Substring(close + 1).Trim();
			if (rest.StartsWith("<>"))
				return new BinaryOperator(field, ParseValue(rest.Substring(2).Trim()), BinaryOperatorType.NotEqual);
			if (rest.StartsWith("="))
				return new BinaryOperator(field, ParseValue(rest.Substring(1).Trim()), BinaryOperatorType.Equal);
			throw new FormatException("Cannot parse filter: " + text);
		}

		private static object ParseValue(string s)
		{
			if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
				return s.Substring(1, s.Length - 2).Replace("''", "'");
			if (bool.TryParse(s, out bool b))
				return b;
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
				return d;
			return s;
		}
	}

	public class OperandProperty : CriteriaOperator
	{
		internal OperandProperty(string propertyName)
		{
			PropertyName = propertyName;
		}

		public string PropertyName { get; set; }

		internal override object Evaluate(Func<string, object> field) => field(PropertyName);
	}

	public class OperandValue : CriteriaOperator
	{
		internal OperandValue(object value)
		{
			Value = value;
		}

		public object Value { get; set; }

		internal override object Evaluate(Func<string, object> field) => Value;
	}

	public class BinaryOperator : CriteriaOperator
	{
		public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
		{
			LeftOperand = new OperandProperty(propertyName);
			RightOperand = new OperandValue(value);
			OperatorType = type;
		}

		public CriteriaOperator LeftOperand { get; set; }
		public CriteriaOperator RightOperand { get; set; }
		public BinaryOperatorType OperatorType { get; set; }

		internal override object Evaluate(Func<string, object> field)
		{
			object a = LeftOperand.Evaluate(field), b = RightOperand.Evaluate(field);
			switch (OperatorType)
			{
				case BinaryOperatorType.Equal: return Compare(a, b) == 0;
				case BinaryOperatorType.NotEqual: return Compare(a, b) != 0;
				default:
					// Like: '%' stands for any text at the start or the end
					string text = Convert.ToString(a, CultureInfo.CurrentCulture) ?? "", pattern = Convert.ToString(b, CultureInfo.CurrentCulture) ?? "";
					// Trim drops every '%' at either end, and a '%' or '_' inside stays plain
					// text, unlike DevExpress's Like, where '%' may stand anywhere and '_' matches
					// one character; case is ignored here. A lone '%' sets any1 but not any2 and
					// leaves an empty core, so EndsWith matches every text.
					bool any1 = pattern.StartsWith("%"), any2 = pattern.EndsWith("%") && pattern.Length > 1;
					string core = pattern.Trim('%');
					if (any1 && any2)
						return text.IndexOf(core, StringComparison.CurrentCultureIgnoreCase) >= 0;
					if (any1)
						return text.EndsWith(core, StringComparison.CurrentCultureIgnoreCase);
					if (any2)
						return text.StartsWith(core, StringComparison.CurrentCultureIgnoreCase);
					return string.Equals(text, core, StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	public class BetweenOperator : CriteriaOperator
	{
		private readonly string propertyName;
		private readonly object beginValue, endValue;

		public BetweenOperator(string propertyName, object beginValue, object endValue)
		{
			this.propertyName = propertyName;
			this.beginValue = beginValue;
			this.endValue = endValue;
		}

		internal override object Evaluate(Func<string, object> field)
		{
			object v = field(propertyName);
			return Compare(v, beginValue) >= 0 && Compare(v, endValue) <= 0;
		}
	}

	public class GroupOperator : CriteriaOperator
	{
		public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
		{
			OperatorType = type;
			Operands = new List<CriteriaOperator>(operands.Where(o => o != null));
		}

		public GroupOperatorType OperatorType { get; set; }
		public List<CriteriaOperator> Operands { get; }

		internal override object Evaluate(Func<string, object> field)
		{
			return OperatorType == GroupOperatorType.And ? Operands.All(o => o.Fit(field)) : Operands.Any(o => o.Fit(field));
		}
	}

	public class NotOperator : CriteriaOperator
	{
		public NotOperator(CriteriaOperator operand)
		{
			Operand = operand;
		}

		public CriteriaOperator Operand { get; set; }

		internal override object Evaluate(Func<string, object> field) => !Operand.Fit(field);
	}
}
