/*
 * Describes a data layout as a pair of enum values, an x-axis kind and a y-value kind, compared by
 * value. CanRepresent says whether that pair fits a given logical type. The pair converts to and
 * from text such as "X1Y2", a 32-bit int and a 16-bit short. Parse, FromInt and FromShort start
 * from the private constructor and then overwrite both fields.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace qualelia.HD.Common
{
	[DataContract]
	public class DataType : IEquatable<DataType>
	{
		[DataMember] private DataTypeX x_type;
		[DataMember] private DataTypeY y_type;

		/// <summary>
		/// Invariant number format keeps the "X…Y…" text the same on every machine culture, so
		/// ToString output parses back everywhere.
		/// </summary>
		static NumberFormatInfo NumberFormat;

		static DataType()
		{
			NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
		}

		/// <summary>
		/// These defaults are only placeholders; Parse, FromInt and FromShort replace both fields
		/// right after construction.
		/// </summary>
		private DataType()
		{
			this.x_type = DataTypeX.EquiTime;
			this.y_type = DataTypeY.RunFloat;
		}

		public DataType(DataTypeX x_type, DataTypeY y_type)
		{
			this.x_type = x_type;
			this.y_type = y_type;
		}

		#region public properties

		public DataTypeX X { get { return x_type; } }

		public DataTypeY Y { get { return y_type; } }

		#endregion

		#region equals operators

		public override bool Equals(object obj)
		{
			return this.Equals(obj as DataType);
		}

		public bool Equals(DataType other)
		{
			// The object cast makes the null test a reference check instead of calling the
			// overloaded == operator.
			return (object)other != null && x_type == other.x_type && y_type == other.y_type;
		}

		public static bool operator ==(DataType d1, DataType d2)
		{
			// Casting to object avoids recursing into this same operator; two nulls are equal, and
			// null never equals an instance.
			if ((object)d1 == null)
				return (object)d2 == null;

			return d1.Equals(d2);
		}

		public static bool operator !=(DataType d1, DataType d2)
		{
			return !(d1 == d2);
		}

		public override int GetHashCode()
		{
			// Example: x = 1, y = 2 gives 1 + 100 * 2 = 201.
			return (int)x_type + 100 * (int)y_type;
		}

		#endregion

		#region public methods

		public bool CanRepresent(LogicalType logicalType)
		{
			// Each case requires a specific x-axis kind plus a y category. Undefined,
			// RunDescription and any value not listed return false.
			switch (logicalType)
			{
				case LogicalType.Time:
					return x_type == DataTypeX.EquiTime && y_type.IsAnalog();
				case LogicalType.Event:
					return x_type == DataTypeX.EquiTime && y_type.IsDigital();
				case LogicalType.Description:
					return x_type == DataTypeX.NequiTime && y_type.IsText();
				case LogicalType.RawBytes:
					return x_type == DataTypeX.EquiTime && y_type.IsBitDec();
				case LogicalType.Undefined:
					return false;
				case LogicalType.Distance:
					return x_type == DataTypeX.EquiLength && y_type.IsAnalog() && y_type.IsRun();
				case LogicalType.RunEvent:
					return x_type == DataTypeX.EquiLength && y_type.IsDigital() && y_type.IsRun();
				case LogicalType.RunDescription:
					return false;
				case LogicalType.RunRawBytes:
					return x_type == DataTypeX.EquiLength && y_type.IsBitDec() && y_type.IsRun();
                case LogicalType.Int64:
                    return x_type == DataTypeX.EquiTime && y_type.IsInt64();
				default:
					return false;
			}
		}

		public override string ToString()
		{
			// Example: x = 1, y = 2 gives "X1Y2", the form Parse reads.
			return "X" + ((int)x_type).ToString(NumberFormat) + "Y" + ((int)y_type).ToString(NumberFormat);
		}

		#endregion

		#region from and to int

		public static DataType Parse(string s)
		{
			var dataType = new DataType();
			try
			{
				// Example: "X1Y2" splits on both letters, and dropping empty entries leaves ["1",
				// "2"].
				var values = s.Split(new[] { 'X', 'Y' }, StringSplitOptions.RemoveEmptyEntries);
				dataType.x_type = (DataTypeX) int.Parse(values[0], NumberFormat);
				dataType.y_type = (DataTypeY) int.Parse(values[1], NumberFormat);
			}
			catch
			{
				// Null input, a missing part or a non-numeric part all end here as a
				// FormatException that quotes the input.
				throw new FormatException("Cannot parse '" + s + "' to DataType");
			}
			return dataType;
		}

		public int ToInt()
		{
			// x goes in the high 16 bits and y in the low 16. Example: x = 1, y = 2 gives 0x10002
			// = 65538, and FromInt splits it back by shift and mask.
			return (int)x_type * 0x10000 + (int)y_type;
		}

		public static DataType FromInt(int iType)
		{
			return new DataType
				{
					x_type = (DataTypeX) (iType >> 16),
					y_type = (DataTypeY) (iType & 0xffff)
				};
		}

		public short ToShort()
		{
			// x takes the high byte and y the low byte. Example: x = 1, y = 2 gives 0x102 = 258;
			// FromShort recovers y by the 0xff mask.
			return (short)((int)x_type * 0x100 + (int)y_type);
		}

		public static DataType FromShort(short iType)
		{
			return new DataType
			{
				x_type = (DataTypeX)(iType >> 8),
				y_type = (DataTypeY)(iType & 0xff)
			};
		}

		#endregion
	}
}
