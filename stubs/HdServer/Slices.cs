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
	/// One slice of a signal's file: where it stands in the file, its data type, its samples'
	/// count and first and last time, and if read with them the time of each sample (UTC ticks)
	/// and the samples (float, double, short, int, long, bool, string or ushort by the data type).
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
		public int Count;
		public long Start;
		public long Stop;
		public readonly List<long> Times = new List<long>();
		public readonly List<object> Values = new List<object>();

		/// <summary>
		/// The time the slice covers: from its first sample to its last, and the spacing after
		/// it for equidistant samples (so slices that follow each other touch).
		/// </summary>
		public TimeRangeUtc Range => new TimeRangeUtc(Start, Stop + Spacing, true);

		/// <summary>
		/// The time ranges the slices of the signals listed in a store folder (or a copy of one)
		/// cover, touching and overlapping ones merged, in time order; callers hold State.Lock.
		/// </summary>
		public static List<TimeRangeUtc> Ranges(string dir)
		{
			var merged = new List<TimeRangeUtc>();
			var ranges = State.ReadSignals(dir).SelectMany(s => Read(State.SignalFile(dir, s.Id), false)).Where(s => s.Count > 0).Select(s => s.Range);
			foreach (var range in ranges.OrderBy(r => r.StartTicks))
			{
				if (merged.Count > 0 && range.StartTicks <= merged[merged.Count - 1].StopTicks)
					merged[merged.Count - 1] = TimeRangeUtc.Merge(merged[merged.Count - 1], range);
				else
					merged.Add(range);
			}
			return merged;
		}

		/// <summary>
		/// Removes the samples in the range (its ends included) from a signal's file, which is
		/// written anew: each run of kept samples of a slice becomes a slice of plain values with
		/// its own first time; a file left without samples is deleted. Returns the samples
		/// removed; callers hold State.Lock.
		/// </summary>
		public static int Erase(string file, TimeRangeUtc range)
		{
			var slices = Read(file);
			int erased = slices.Sum(s => s.Times.Count(t => range.Contains(t)));
			if (erased == 0)
				return 0;
			using (var writer = new BinaryWriter(File.Create(file)))
			{
				foreach (var slice in slices)
				{
					for (int i = 0; i < slice.Times.Count; )
					{
						int first = i;
						while (i < slice.Times.Count && !range.Contains(slice.Times[i]))
							i++;
						if (i > first)
							slice.Write(writer, first, i - first);
						else
							i++;
					}
				}
			}
			if (new FileInfo(file).Length == 0)
				File.Delete(file);
			return erased;
		}

		/// <summary>
		/// Appends samples first to first + count - 1 as one slice: equidistant ones with their
		/// spacing, others with their steps, the values plain (not as runs).
		/// </summary>
		private void Write(BinaryWriter file, int first, int count)
		{
			var x = new BinaryWriter(new MemoryStream());
			x.Write(Spacing > 0 ? 0 : 1);
			x.Write(Times[first]);
			if (Spacing > 0)
				x.Write((int)Spacing);
			else
			{
				x.Write(count - 1);
				for (int i = first + 1; i < first + count; i++)
					x.Write(Times[i] - Times[i - 1]);
			}
			var y = new BinaryWriter(new MemoryStream());
			foreach (object value in Values.GetRange(first, count))
				WriteValue(y, value);
			file.Write(new DataType(Spacing > 0 ? DataTypeX.EquiTime : DataTypeX.NequiTime, (DataTypeY)(32 + (int)Type.Y % 32)).ToShort());
			foreach (var part in new[] { x, y })
			{
				byte[] bytes = ((MemoryStream)part.BaseStream).ToArray();
				file.Write(bytes.Length);
				file.Write(bytes);
			}
		}

		/// <summary>
		/// The slices kept in the file, in the order written (none if there is no file), with
		/// their samples unless samples is false; callers hold State.Lock, as the writer does
		/// while it appends. A damaged file gives the slices before the first one that
		/// does not fit.
		/// </summary>
		public static List<Slice> Read(string file, bool samples = true)
		{
			var slices = new List<Slice>();
			if (!File.Exists(file))
				return slices;
			using (var reader = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				try
				{
					while (reader.BaseStream.Position < reader.BaseStream.Length)
					{
						var slice = new Slice { Offset = reader.BaseStream.Position, Type = DataType.FromShort(reader.ReadInt16()) };
						var x = new BinaryReader(new MemoryStream(Bytes(reader)));
						slice.Count = slice.ReadValues(Bytes(reader), samples);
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
						slice.Start = time;
						for (int i = 0; i < slice.Count; i++)
						{
							slice.Stop = time;
							if (samples)
								slice.Times.Add(time);
							time += own ? (i < steps.Count ? steps[i] : 0) : slice.Spacing;
						}
						slices.Add(slice);
					}
				}
				catch (Exception e) when (e is EndOfStreamException || e is InvalidDataException || e is ArgumentOutOfRangeException)
				{
				}
			}
			return slices;
		}

		/// <summary>
		/// A block of bytes that its length precedes.
		/// </summary>
		private static byte[] Bytes(BinaryReader reader)
		{
			int length = reader.ReadInt32();
			if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
				throw new EndOfStreamException();
			return reader.ReadBytes(length);
		}

		/// <summary>
		/// Counts the samples of DataY, keeping them in Values if asked.
		/// </summary>
		private int ReadValues(byte[] y, bool keep)
		{
			int raw = (int)Type.Y % 32;
			if (!keep && Type.Y.IsValue() && raw != 6 && raw < 8)
				return y.Length / new[] { 4, 8, 2, 4, 8, 1, 0, 2 }[raw];
			var data = new BinaryReader(new MemoryStream(y));
			int total = 0;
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
						for (int i = 0; i < (head & 0x7f); i++, total++)
						{
							object single = ReadValue(data, raw);
							if (keep)
								Values.Add(single);
						}
						continue;
					}
					count = head;
				}
				object value = ReadValue(data, raw);
				if (Type.Y.IsRle3() && count == 0x7f)
					count = data.ReadUInt16();
				if (keep)
					Values.AddRange(Enumerable.Repeat(value, count));
				total += count;
			}
			return total;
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

		private static void WriteValue(BinaryWriter data, object value)
		{
			switch (value)
			{
				case float f: data.Write(f); break;
				case double d: data.Write(d); break;
				case short i16: data.Write(i16); break;
				case int i32: data.Write(i32); break;
				case long i64: data.Write(i64); break;
				case bool b: data.Write(b); break;
				case string text: data.Write(Encoding.UTF8.GetBytes(text)); data.Write((byte)0); break;
				case ushort u16: data.Write(u16); break;
			}
		}
	}
}
