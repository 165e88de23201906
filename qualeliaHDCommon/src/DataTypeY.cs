/*
 * Defines a fixed set of Y data type codes, each a DataTypeY holding an integer index: 0 to 6 for
 * run-length-encoded kinds and 32 to 38 for plain arrays, with the same kind at the same offset in
 * both blocks. GetTypeY maps a generic run type plus an RLE flag to one of these codes by
 * comparing it against a type table filled once in the static constructor. The Is predicates and
 * EqualRawType classify a code only by its index, so a code made through the explicit int cast
 * outside these values answers false to the kind predicates and to EqualRawType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using qualelia.HD.Core;

namespace qualelia.HD.Common
{
	// Currently only used in xml code to select the IHdQueryColumnXY type.

	[DataContract]
	public class DataTypeY : Enumeration
	{

		public static DataTypeY RunFloat  = new DataTypeY(0); // Run<float>  with RLE
		public static DataTypeY RunDouble = new DataTypeY(1); // Run<double> with RLE
		public static DataTypeY RunInt16  = new DataTypeY(2); // Run<int>    with RLE and cast to Int16
		public static DataTypeY RunInt32  = new DataTypeY(3); // Run<int>    with RLE
		public static DataTypeY RunInt64  = new DataTypeY(4); // Run<int>    with RLE and cast to Int64
		public static DataTypeY RunBool   = new DataTypeY(5); // Run<bool>   with RLE
		public static DataTypeY RunString = new DataTypeY(6); // Run<string> with RLE

		public static DataTypeY Float  = new DataTypeY(32); // float[]
		public static DataTypeY Double = new DataTypeY(33); // double[]
		public static DataTypeY Int16  = new DataTypeY(34); // int[] and cast to Int16
		public static DataTypeY Int32  = new DataTypeY(35); // int[]
		public static DataTypeY Int64  = new DataTypeY(36); // int[] and cast to Int64
		public static DataTypeY Bool   = new DataTypeY(37); // bool[]
		public static DataTypeY String = new DataTypeY(38); // string[]

		private static Type[] runTypes;

		private DataTypeY(
				int index)
		{
			this.index = index;
		}

		static DataTypeY()
		{
			// Seven slots, one per run kind; slot i must line up with the run code of index i,
			// because GetTypeY tests them in that order.
			runTypes = new Type[7];
			for (int i = 0; i < runTypes.Length; i++)
			{
				runTypes[i] = Run.GetType(i);
			}
		}

		public static DataTypeY GetTypeY<TRun>(
				bool bRLE)
		{
			Type t = typeof(TRun);
			// Example: with TRun equal to runTypes[3] and bRLE false the result is Int32 (35); a
			// type found in no slot throws.
			if (t == runTypes[0]) return bRLE ? RunFloat  : Float;
			if (t == runTypes[1]) return bRLE ? RunDouble : Double;
			if (t == runTypes[2]) return bRLE ? RunInt16  : Int16;
			if (t == runTypes[3]) return bRLE ? RunInt32  : Int32;
			if (t == runTypes[4]) return bRLE ? RunInt64  : Int64;
			if (t == runTypes[5]) return bRLE ? RunBool   : Bool;
			if (t == runTypes[6]) return bRLE ? RunString : String;
			throw new ArgumentException();
		}

		/// <summary>
		/// Each block spans 32 indices, so any index from 0 to 31, not only the seven named codes,
		/// counts as a run.
		/// </summary>
		public bool IsRun   () { return index >=  0  &&  index <= 31; }
		public bool IsValue () { return index >= 32  &&  index <= 63; }

		public bool IsAnalog()
		{
			// Analog covers float, double and the three integer widths in both blocks, leaving out
			// bool and string.
			return (index >= 0 && index <= 4) || (index >= 32 && index <= 36);
		}

		public bool IsDigital()
		{
			return (index == 5) || (index == 37);
		}

		public bool IsBitDec ()
		{
			// True only for the three integer kinds, 2 to 4 and 34 to 36.
			return (index >= 2 && index <= 4) || (index >= 34 && index <= 36);
		}

		public bool IsText  () { return index ==  6 || index == 38; }

		public bool IsFloat  () { return index ==  0 || index == 32; }
		public bool IsDouble () { return index ==  1 || index == 33; }
		public bool IsInt    () { return IsInt16() || IsInt32() || IsInt64(); }
		public bool IsInt16  () { return index ==  2 || index == 34; }
		public bool IsInt32  () { return index ==  3 || index == 35; }
		public bool IsInt64  () { return index ==  4 || index == 36; }
		public bool IsBool   () { return index ==  5 || index == 37; }
		public bool IsString () { return index ==  6 || index == 38; }

		public bool EqualRawType(DataTypeY other)
		{
			// Compares the kind only and ignores RLE: Float (32) and RunFloat (0) match because
			// both land in the same case.
			switch (index)
			{
			case 0:
			case 32:
				return other.IsFloat();
			case 1:
			case 33:
				return other.IsDouble();
			case 2:
			case 34:
				return other.IsInt16();
			case 3:
			case 35:
				return other.IsInt32();
			case 4:
			case 36:
				return other.IsInt64();
			case 5:
			case 37:
				return other.IsBool();
			case 6:
			case 38:
				return other.IsString();
			default:
				return false;
			}
		}

		/// <summary>
		/// No range check is made, so any int becomes a code, including ones that match none of the
		/// named instances.
		/// </summary>
		public static explicit operator DataTypeY(int index)
		{
			return new DataTypeY(index);
		}

	}
}
