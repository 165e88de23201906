using System;

namespace qualelia.Utilities
{
	/// <summary>
	/// Orders strings the way a person reads them: runs of digits compare by value, so "Sig2"
	/// comes before "Sig10"; other characters compare ordinally, ignoring case.
	/// </summary>
	public static class StringNumericComparer
	{
		public static int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y)) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			int i = 0, j = 0;
			while (i < x.Length && j < y.Length)
			{
				if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
				{
					int si = i, sj = j;
					while (i < x.Length && char.IsDigit(x[i])) i++;
					while (j < y.Length && char.IsDigit(y[j])) j++;
					string a = x.Substring(si, i - si).TrimStart('0');
					string b = y.Substring(sj, j - sj).TrimStart('0');
					if (a.Length != b.Length)
						return a.Length < b.Length ? -1 : 1;
					int res = string.CompareOrdinal(a, b);
					if (res != 0)
						return res;
				}
				else
				{
					int res = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
					if (res != 0)
						return res;
					i++;
					j++;
				}
			}
			return (x.Length - i).CompareTo(y.Length - j);
		}
	}
}
