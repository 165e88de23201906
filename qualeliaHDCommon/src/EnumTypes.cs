using System;
using System.Runtime.Serialization;


namespace qualelia.HD.Common
{
	/// <summary>
	/// Metadata for the storage type of signal data
	/// </summary>
	[DataContract]
	public class LogicalType : Enumeration
	{
		/// <summary>x = time - raw storage of y == y is analog</summary>
		public static LogicalType TimeAnalog = new LogicalType(0);
		/// <summary>x = time - raw storage of y == y is digital</summary>
		public static LogicalType TimeDigital = new LogicalType(1);
		/// <summary>x = time - raw storage of y == y is text</summary>
		public static LogicalType TimeText = new LogicalType(2);
		/// <summary>x = time - raw storage of y == y is integer</summary>
		public static LogicalType TimeBitDec = new LogicalType(3);
		/// <summary>x = irregular time time - storage of instances</summary>
		public static LogicalType Event = new LogicalType(4);

		/// <summary>x = length - raw storage of y == y is analog</summary>
		public static LogicalType LengthAnalog = new LogicalType(5);
		/// <summary>x = length - raw storage of y == y is digital</summary>
		public static LogicalType LengthDigital = new LogicalType(6);
		/// <summary>x = length - raw storage of y == y is text</summary>
		public static LogicalType LengthText = new LogicalType(7);
		/// <summary>x = length - raw storage of y == y is integer</summary>
		public static LogicalType LengthBitDec = new LogicalType(8);

		/// <summary>x = time, y = camera event/images to replay them - irregular runs</summary>
		public static LogicalType TimeCamera = new LogicalType(9);
		/// <summary>x = length - y = camera event/images to replay them - irregular runs</summary>
		public static LogicalType LengthCamera = new LogicalType(10);

		/// <summary>x = irregular time time - storage of instances + property</summary>
		public static LogicalType DynEvent = new LogicalType(11);
		/// <summary>x = time period, y = property numeric, text or state</summary>
		public static LogicalType TimePeriod = new LogicalType(12);

		/// <summary>The html text display for the logical type.</summary>
		public override string ToString()
		{
			// Time and length variants share one label: 0 and 5 analog, 1 and 6 digital, 2 and 7
			// text, 3 and 8 BitDec, 9 and 10 camera. Event, DynEvent, TimePeriod and any undefined
			// index give "?".
			switch (index)
			{
				case 0:
				case 5:
					return Properties.Resources.LogicalTypeAnalog;
				case 1:
				case 6:
					return Properties.Resources.LogicalTypeDigital;
				case 2:
				case 7:
					return Properties.Resources.LogicalTypeText;
				case 3:
				case 8:
					return Properties.Resources.LogicalTypeBitDec;
				case 9:
				case 10:
					return Properties.Resources.LogicalTypeCam;
				default:
					return "?";
			}
		}


		/// <summary>
		/// Instances come only from the static fields and the explicit int conversion. The
		/// conversion accepts any int without a range check.
		/// </summary>
		private LogicalType(int index) { this.index = index; }
		/// <summary>Explicit conversion from int to <see cref="LogicalType"/>.</summary>
		public static explicit operator LogicalType(int index) { return new LogicalType(index); }

		/// <summary>
		/// Checks if both logical types have the same underlying analog or digital type.
		/// </summary>
		public bool IsCompatible(LogicalType other)
		{
			// Digital and BitDec are compatible within the same axis: 1 with 3, and 6 with 8. A
			// time type never matches a length type, every other type matches only itself, and a
			// null argument yields false.
			if (other == null) return false;
			if (index == 1 || index == 3) return other.index == 1 || other.index == 3;
			if (index == 6 || index == 8) return other.index == 6 || other.index == 8;
			return index == other.index; 
		}

		/// <summary>
		/// Returns whether the logical type is a digital type.
		/// </summary>
		public bool IsDigital()
		{
			// BitDec types (3 and 8) count as digital here, the same pairing IsCompatible uses.
			return index == 1 || index == 3 || index == 6 || index == 8;
		}
	}


	/// <summary>
	/// Metadata for x-axis of signal data
	/// </summary>
	[DataContract]
	public class DataTypeX : Enumeration
	{
		/// <summary>x = time</summary>
		public static DataTypeX EquiTime = new DataTypeX(0);
		/// <summary>x = time</summary>
		public static DataTypeX NequiTime = new DataTypeX(1);
		/// <summary>x = length</summary>
		public static DataTypeX EquiLength = new DataTypeX(2);
		/// <summary>x = length</summary>
		public static DataTypeX NequiLength = new DataTypeX(3);

		/// <summary>
		/// Indices 0 and 2 are equidistant and 1 and 3 are not. An index outside 0 to 3 is neither
		/// time nor length.
		/// </summary>
		private DataTypeX(int index) { this.index = index; }
		/// <summary>Explicit conversion from int to <see cref="DataTypeX"/>.</summary>
		public static explicit operator DataTypeX(int index)
		{
			return new DataTypeX(index);
		}

		/// <summary>
		/// Returns whether the x-axis represents time.
		/// </summary>
		public bool IsTime() { return (index == 0 || index == 1);}

		/// <summary>
		/// Returns whether the x-axis represents distance.
		/// </summary>
		public bool IsLength() { return (index == 2 || index == 3);}

		/// <summary>
		/// Returns whether the x coordinate is stored equidistantly.
		/// </summary>
		public bool IsEquidistant
		{
			get { return (index == 0 || index == 2); }
		}
	}

	/// <summary>
	/// Metadata for y-axis or signal data
	/// </summary>
	[DataContract]
	public class DataTypeY : Enumeration
	{
		/// <summary>
		/// Indices fall into three bands of 32: 0 to 31 run values, 32 to 63 plain values, 64 to 95
		/// Rle3 values. Within a band the offset picks the raw type: 0 float, 1 double, 2 int16, 3
		/// int32, 4 int64, 5 bool, 6 string, 7 UInt16. Int32 is therefore 32 + 3 = 35.
		/// </summary>
		private DataTypeY(int index) { this.index = index; }

		/// <summary>y = float/single</summary>
		public static DataTypeY RunFloat = new DataTypeY(0);
		/// <summary>y = double</summary>
		public static DataTypeY RunDouble = new DataTypeY(1);
		/// <summary>y = int16</summary>
		public static DataTypeY RunInt16 = new DataTypeY(2);
		/// <summary>y = int32</summary>
		public static DataTypeY RunInt32 = new DataTypeY(3);
		/// <summary>y = int64</summary>
		public static DataTypeY RunInt64 = new DataTypeY(4);
		/// <summary>y = bool</summary>
		public static DataTypeY RunBool = new DataTypeY(5);
		/// <summary>y = text</summary>
		public static DataTypeY RunString = new DataTypeY(6);
		/// <summary>y = UInt16</summary>
		public static DataTypeY RunUInt16 = new DataTypeY(7);

		/// <summary>y = float/single</summary>
		public static DataTypeY Float = new DataTypeY(32);
		/// <summary>y = double</summary>
		public static DataTypeY Double = new DataTypeY(33);
		/// <summary>y = int16</summary>
		public static DataTypeY Int16 = new DataTypeY(34);
		/// <summary>y = int32</summary>
		public static DataTypeY Int32 = new DataTypeY(35);
		/// <summary>y = int64</summary>
		public static DataTypeY Int64 = new DataTypeY(36);
		/// <summary>y = bool</summary>
		public static DataTypeY Bool = new DataTypeY(37);
		/// <summary>y = text</summary>
		public static DataTypeY String = new DataTypeY(38);
		/// <summary>y = UInt16</summary>
		public static DataTypeY UInt16 = new DataTypeY(39);

		/// <summary>y = float/single</summary>
		public static DataTypeY Rle3Float = new DataTypeY(64);
		/// <summary>y = double</summary>
		public static DataTypeY Rle3Double = new DataTypeY(65);
		/// <summary>y = int16</summary>
		public static DataTypeY Rle3Int16 = new DataTypeY(66);
		/// <summary>y = int32</summary>
		public static DataTypeY Rle3Int32 = new DataTypeY(67);
		/// <summary>y = int64</summary>
		public static DataTypeY Rle3Int64 = new DataTypeY(68);
		/// <summary>y = bool</summary>
		public static DataTypeY Rle3Bool = new DataTypeY(69);
		/// <summary>y = text</summary>
		public static DataTypeY Rle3String = new DataTypeY(70);
		/// <summary>y = UInt16</summary>
		public static DataTypeY Rle3UInt16 = new DataTypeY(71);

		private static readonly Type[] runTypes;

		static DataTypeY()
		{
			// GetTypeY compares runTypes[i] with the raw type at band offset i, so this order must
			// match that offset table.
			runTypes = new Type[8];
			for (int i = 0; i < runTypes.Length; i++)
				runTypes[i] = Core.Run.GetType(i);
		}

		/// <summary>
		/// Get corresponding type y
		/// </summary>
		/// <typeparam name="TRun"></typeparam>
		/// <param name="bRLE">rle or not</param>
		/// <param name="rleVersion"></param>
		/// <returns></returns>
		public static DataTypeY GetTypeY<TRun>(bool bRLE, int rleVersion = 1)
		{
			// Either the run type from runTypes or the plain CLR type selects the same entry.
			// Without RLE the plain band is returned and rleVersion is ignored. With RLE, version
			// 1 picks the run band and any other number picks Rle3, so GetTypeY<int>(true, 3)
			// gives Rle3Int32 (67). Unlisted types throw ArgumentException.
			Type t = typeof(TRun);
			if (t == runTypes[0] || t == typeof(float))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunFloat : DataTypeY.Rle3Float) : DataTypeY.Float;
			if (t == runTypes[1] || t == typeof(double))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunDouble : DataTypeY.Rle3Double) : DataTypeY.Double;
			if (t == runTypes[2] || t == typeof(Int16))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunInt16 : DataTypeY.Rle3Int16) : DataTypeY.Int16;
			if (t == runTypes[3] || t == typeof(int))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunInt32 : DataTypeY.Rle3Int32) : DataTypeY.Int32;
			if (t == runTypes[4] || t == typeof(Int64))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunInt64 : DataTypeY.Rle3Int64) : DataTypeY.Int64;
			if (t == runTypes[5] || t == typeof(bool))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunBool : DataTypeY.Rle3Bool) : DataTypeY.Bool;
			if (t == runTypes[6] || t == typeof(string))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunString : DataTypeY.Rle3String) : DataTypeY.String;
			if (t == runTypes[7] || t == typeof(UInt16))
				return bRLE ? (rleVersion == 1 ? DataTypeY.RunUInt16 : DataTypeY.Rle3UInt16) : DataTypeY.UInt16;
			throw new ArgumentException();
		}

		/// <summary>Explicit conversion from int to <see cref="DataTypeY"/>.</summary>
		public static explicit operator DataTypeY(int index)
		{
			return new DataTypeY(index);
		}

		/// <summary>
		/// Returns whether y-axis is of RLE type.
		/// </summary>
		public bool IsRun()
		{
			return (index >= 0 && index < 32);
		}

		/// <summary>
		/// Returns whether y-axis is of rle3 type.
		/// </summary>
		public bool IsRle3()
		{
			return (index >= 64 && index < 96);
		}


		/// <summary>Returns the RLE version of the y-axis.</summary>
		public int RleVersion()
		{
			// Plain values report 1 and the run band reports 2, while rleVersion 1 in GetTypeY
			// selects the run band, so the two numberings differ. Indices outside all bands give
			// -1.
			if (IsValue()) return 1;
			if (IsRun()) return 2;
			if (IsRle3()) return 3;
			return -1;
		}

		/// <summary>
		/// Returns whether y-axis is of value type (not-RLE type).
		/// </summary>
		public bool IsValue()
		{
			return (index >= 32 && index < 64);
		}

		/// <summary>
		/// Returns whether y-axis is of analog type (integer, float, double).
		/// </summary>
		public bool IsAnalog()
		{
			// Covers offsets 0 to 4 (float to int64) in each band. Bool, string and UInt16 are not
			// analog.
			return ((index >= 0 && index <= RunInt64.index)
			       || (index >= 32 && index <= Int64.index)
			       || (index >= 64 && index <= Rle3Int64.index));
		}

		/// <summary>
		/// Returns whether y-axis is of digital type (bool).
		/// </summary>
		public bool IsDigital()
		{
			return (index == RunBool.index || index == Bool.index || index == Rle3Bool.index);
		}

		/// <summary>
		/// Returns whether y-axis is of integer type (int16, int32, int64).
		/// </summary>
		public bool IsBitDec()
		{
			// Only int16 to int64 count. UInt16 (offset 7) is excluded here and in IsInt.
			return ((index >= RunInt16.index && index <= RunInt64.index) 
				|| (index >= Int16.index && index <= Int64.index)
				||(index >= Rle3Int16.index && index <= Rle3Int64.index));
		}

		/// <summary>
		/// Returns whether y-axis is of type text (string).
		/// </summary>
		public bool IsText()
		{
			return (index == RunString.index || index == String.index || index == Rle3String.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type float/single.
		/// </summary>
		public bool IsFloat()
		{
			return (index == RunFloat.index || index == Float.index || index == Rle3Float.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type double.
		/// </summary>
		public bool IsDouble()
		{
			return (index == RunDouble.index || index == Double.index || index == Rle3Double.index);
		}

		/// <summary>
		/// Returns whether y-axis is of integer type.
		/// </summary>
		public bool IsInt()
		{
			return (IsInt16() || IsInt32() || IsInt64());
		}

		/// <summary>
		/// Returns whether y-axis is of type int16.
		/// </summary>
		public bool IsInt16()
		{
			return (index == RunInt16.index || index == Int16.index || index == Rle3Int16.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type int32.
		/// </summary>
		public bool IsInt32()
		{
			return (index == RunInt32.index || index == Int32.index || index == Rle3Int32.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type int64.
		/// </summary>
		public bool IsInt64()
		{
			return (index == RunInt64.index || index == Int64.index || index == Rle3Int64.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type bool.
		/// </summary>
		public bool IsBool()
		{
			return (index == RunBool.index || index == Bool.index || index == Rle3Bool.index);
		}

		/// <summary>
		/// Returns whether y-axis is of type string.
		/// </summary>
		public bool IsString()
		{
			return (index == RunString.index || index == String.index || index == Rle3String.index);
		}


		/// <summary>Returns whether the data types are the same except the RLE/non-RLE attribute.</summary>
		public bool EqualRawType(DataTypeY other)
		{
			// Only offsets 0 to 6 of each band are listed, and any other index returns false.
			// other must not be null.
			switch (index)
			{
				case 0:
				case 32:
				case 64:
					return other.IsFloat();

				case 1:
				case 33:
				case 65:
					return other.IsDouble();

				case 2:	
				case 34:
				case 66:
					return other.IsInt16();

				case 3:
				case 35:
				case 67:
					return other.IsInt32();

				case 4:	
				case 36:
				case 68:
					return other.IsInt64();

				case 5:
				case 37:
				case 69:
					return other.IsBool();

				case 6:
				case 38:
				case 70:
					return other.IsString();

				default:
					return false;
			}
		}
	}


	/// <summary>
	/// Provides meta data of y-axis and x-axis of the signal data.
	/// </summary>
	[DataContract]
	public class DataType : IEquatable<DataType>
	{
		[DataMember]
		private DataTypeX x_type;
		[DataMember]
		private DataTypeY y_type;

		/// <summary>
		/// Used by Parse, FromInt and FromShort, which overwrite both fields right away.
		/// </summary>
		private DataType() 
		{
			x_type = DataTypeX.EquiTime;
			y_type = DataTypeY.RunFloat;
		}

		/// <summary>DataType to represent a signal type.</summary>
		public DataType(DataTypeX x_type, DataTypeY y_type)
		{
			this.x_type = x_type;
			this.y_type = y_type;
		}

		/// <summary>
		/// Type of the x-axis.
		/// </summary>
		public DataTypeX X
		{
			get { return x_type; }
		}

		/// <summary>
		/// Type of the y-axis.
		/// </summary>
		public DataTypeY Y
		{
			get { return y_type; }
		}

		readonly private static System.Globalization.NumberFormatInfo NumberFormat;
		static DataType()
		{
			// The invariant format keeps ToString and Parse independent of the current culture.
			NumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
		}

		/// <summary>
		/// Checks whether two instances of DataType are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as DataType);
		}

		/// <summary>
		/// Checks whether two instances of DataType are equal.
		/// </summary>
		/// <param name="other"></param>
		public bool Equals(DataType other)    
		{    
			return (!ReferenceEquals(other, null))
				   && (this.x_type == other.x_type)          
				   && (this.y_type == other.y_type);    
		}

		/// <summary></summary>
		public static bool operator == (DataType d1, DataType d2)
		{
			if (ReferenceEquals(d1, null) || ReferenceEquals(d2, null))
				return ReferenceEquals(d1, d2);
			return d1.Equals(d2);
		}

		/// <summary></summary>
		public static bool operator !=(DataType d1, DataType d2)
		{
			return !(d1 == d2);
		}

		/// <summary>Returns a hash code for this instance.</summary>
		public override int GetHashCode()
		{
			// X1Y35 hashes to 1 + 100 * 35 = 3501.
			return (int) x_type + 100 * (int) y_type;
		}

		/// <summary>Checks whether given logical type is compatible with this datatype.</summary>
		/// <param name="logicalType">type of data</param>
		/// <returns>true if compatible, otherwise false</returns>
		public bool CanRepresent(LogicalType logicalType)
		{
			// Length types need an equidistant length axis and a run-band y. TimeText needs a
			// non-equidistant time axis. TimeCamera needs equidistant time with int64 in any band.
			// Event, LengthText and every index from 10 up are never representable.
			switch ((int) logicalType)
			{
				case 0: // TimeAnalog
					return x_type.IsTime() && y_type.IsAnalog();
				case 1: // TimeDigital
					return x_type.IsTime() && y_type.IsDigital();
				case 2: // TimeText
					return x_type == DataTypeX.NequiTime && y_type.IsText();
				case 3: // TimeBitDec
					return x_type.IsTime() && y_type.IsBitDec();

				case 4: // Event
					return false; // HD3 event only true timeText

				case 5: // LengthAnalog
					return x_type == DataTypeX.EquiLength && y_type.IsAnalog() && y_type.IsRun();
				case 6: // LengthDigital
					return x_type == DataTypeX.EquiLength && y_type.IsDigital() && y_type.IsRun();
				case 7: // LengthText
					return false; // HD3 lengthText seldom anymore
				case 8: // LengthBitDec
					return x_type == DataTypeX.EquiLength && y_type.IsBitDec() && y_type.IsRun();

				case 9: // TimeCamera
					return x_type == DataTypeX.EquiTime && y_type.IsInt64();

				default:
					return false;
			}
		}

		/// <summary>Returns string representation of object.</summary>
		public override string ToString()
		{
			return "X" + ((int) x_type).ToString(NumberFormat) + "Y" + ((int) y_type).ToString(NumberFormat);
		}

		/// <summary>Parse the <see cref="string"/> to a <see cref="DataType"/> object.</summary>
		public static DataType Parse(string s)
		{
			DataType type = new DataType();
			try
			{
				string[] parts = s.Split(new[] { 'X', 'Y' }, StringSplitOptions.RemoveEmptyEntries);
				type.x_type = (DataTypeX) Int32.Parse(parts[0], NumberFormat);
				type.y_type = (DataTypeY) Int32.Parse(parts[1], NumberFormat);
			}
			catch
			{
                // Any failure, such as a missing part, a non-numeric part or null input, becomes a
                // FormatException without the inner exception. Parsed values are not
                // range-checked.
                throw new FormatException("Cannot parse '" + s + "' to DataType");
			}
			return type;
		}

		/// <summary>Converts a datatype to a unique int value.</summary>
		public int ToInt()
		{
			// x sits in the upper 16 bits and y in the lower 16. X1Y35 gives 65536 + 35 = 65571,
			// and FromInt splits it back.
			return ((int) x_type << 16) + ((int) y_type);
		}

		/// <summary>Converts a int to a unique datatype .</summary>
		public static DataType FromInt(int iType)
		{
			return new DataType
			{
				x_type = (DataTypeX) (iType >> 16),
				y_type = (DataTypeY) (iType & 0xFFFF),
			};
		}

		/// <summary>Converts a datatype to a unique short value.</summary>
		public short ToShort()
		{
			// Packs x into the upper byte and y into the lower one. X1Y35 gives 256 + 35 = 291.
			// FromShort recovers y only while it is below 256.
			return (short) (((int) x_type << 8) + ((int) y_type));
		}

		/// <summary>Converts a int to a unique datatype .</summary>
		public static DataType FromShort(short iType)
		{
			return new DataType
			{
				x_type = (DataTypeX) (iType >> 8),
				y_type = (DataTypeY) (iType & 0xFF),
			};
		}
	}
}
