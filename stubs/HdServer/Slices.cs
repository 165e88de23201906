// Stand-in for how the HD server reads back the data of a signal: the slices the writer service
// keeps in the signal's file (<store>/<id>.dat: int16 data type, int32 length and DataX, int32
// length and DataY, slice after slice), decoded as 017's writer encodes them. DataX: int32 0,
// int64 first time and int32 spacing for equidistant samples; int32 1, int64 first time, int32 n
// and n int64 steps to each next sample for samples with own times (UTC ticks; a first time of 0
// continues the signal's previous slice). DataY: the samples in the slice's data type, as plain
// values, runs (count byte, value) or Rle3 runs; texts are UTF-8 with a closing zero.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using qualelia.HD.Common;

namespace HdServer
{
	/// <summary>
	/// One slice of a signal's file: where it stands in the file, its data type, the time of each
	/// sample (UTC ticks) and the samples (float, double, short, int, long, bool, string or ushort
	/// by the data type).
	/// </summary>
	internal class Slice
	{
		public long Offset;
		public long Length;
		public DataType Type;
		/// <summary>
		/// Spacing of equidistant samples in ticks; 0 for samples with own times.
		/// </summary>
		public long Spacing;
		public readonly List<long> Times = new List<long>();
		public readonly List<object> Values = new List<object>();

		public long Start => Times.Count > 0 ? Times[0] : 0;

		public long Stop => Times.Count > 0 ? Times[Times.Count - 1] : 0;

		/// <summary>
		/// The slices kept in the file, in the order written (none if there is no file); callers
		/// hold State.Lock, as the writer does while it appends.
		/// </summary>
		public static List<Slice> Read(string file)
		{
			var slices = new List<Slice>();
			if (!File.Exists(file))
				return slices;
			using (var reader = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					var slice = new Slice { Offset = reader.BaseStream.Position, Type = DataType.FromShort(reader.ReadInt16()) };
					var x = new BinaryReader(new MemoryStream(reader.ReadBytes(reader.ReadInt32())));
					slice.ReadValues(reader.ReadBytes(reader.ReadInt32()));
					slice.Length = reader.BaseStream.Position - slice.Offset;
					bool own = x.ReadInt32() == 1;
					long time = x.ReadInt64();
					var steps = new List<long>();
					if (own)
						steps.AddRange(Enumerable.Range(0, x.ReadInt32()).Select(_ => x.ReadInt64()));
					else
						slice.Spacing = x.ReadInt32();
					if (time == 0 && slices.Count > 0)
						time = slices[slices.Count - 1].Stop + slice.Spacing;
					for (int i = 0; i < slice.Values.Count; i++)
					{
						slice.Times.Add(time);
						time += own ? (i < steps.Count ? steps[i] : 0) : slice.Spacing;
					}
					slices.Add(slice);
				}
			}
			return slices;
		}

		private void ReadValues(byte[] y)
		{
			var data = new BinaryReader(new MemoryStream(y));
			int raw = (int)Type.Y % 32;
			while (data.BaseStream.Position < y.Length)
			{
				int count = 1;
				if (Type.Y.IsRun())
					count = data.ReadByte();
				else if (Type.Y.IsRle3())
				{
					int head = data.ReadByte();
					if ((head & 0x80) != 0)
					{
						for (int i = 0; i < (head & 0x7f); i++)
							Values.Add(ReadValue(data, raw));
						continue;
					}
					if (head == 0x7f)
					{
						object value = ReadValue(data, raw);
						Values.AddRange(Enumerable.Repeat(value, data.ReadUInt16()));
						continue;
					}
					count = head;
				}
				Values.AddRange(Enumerable.Repeat(ReadValue(data, raw), count));
			}
		}

		/// <summary>
		/// One value of the raw type (offset within its band of DataTypeY: 0 float, 1 double,
		/// 2 int16, 3 int32, 4 int64, 5 bool, 6 text, 7 UInt16).
		/// </summary>
		private static object ReadValue(BinaryReader data, int raw)
		{
			switch (raw)
			{
				case 0: return data.ReadSingle();
				case 1: return data.ReadDouble();
				case 2: return data.ReadInt16();
				case 3: return data.ReadInt32();
				case 4: return data.ReadInt64();
				case 5: return data.ReadByte() != 0;
				case 6:
					var text = new List<byte>();
					for (byte b = data.ReadByte(); b != 0; b = data.ReadByte())
						text.Add(b);
					return Encoding.UTF8.GetString(text.ToArray());
				case 7: return data.ReadUInt16();
				default: throw new InvalidDataException("Unknown data type " + raw);
			}
		}
	}
}
