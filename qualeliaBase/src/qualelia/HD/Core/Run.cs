using System;

namespace qualelia.HD.Core
{
	/// <summary>
	/// One run of a run-length encoded signal: Value repeated Count times.
	/// </summary>
	public struct Run<T>
	{
		public T Value;
		public int Count;

		public Run(T value, int count)
		{
			Value = value;
			Count = count;
		}
	}

	public static class Run
	{
		/// <summary>
		/// The run type for a raw type offset: 0 float, 1 double, 2 int16, 3 int32, 4 int64, 5 bool,
		/// 6 string, 7 UInt16.
		/// </summary>
		public static Type GetType(int rawTypeOffset)
		{
			switch (rawTypeOffset)
			{
				case 0: return typeof(Run<float>);
				case 1: return typeof(Run<double>);
				case 2: return typeof(Run<short>);
				case 3: return typeof(Run<int>);
				case 4: return typeof(Run<long>);
				case 5: return typeof(Run<bool>);
				case 6: return typeof(Run<string>);
				case 7: return typeof(Run<ushort>);
				default: throw new ArgumentOutOfRangeException(nameof(rawTypeOffset));
			}
		}
	}
}
