/*
 * Defines fixed sample layouts in which a 32-bit header carries a flag in bit 31 and a number in
 * the lower bits. Four structs pair that header with a float, double, short or int value, and
 * hdcfp carries only the header. Each implements ISampleHeader, so callers can read the flag and
 * number the same way for every layout.
 */
using System;
using System.Text;

internal enum HdWriterItem : int
{
	Item0 = 0,
	Item1 = 1,
	Item2 = 2,
	Item3 = 3,
	Item4 = 4,
	Item5 = 5,
	Item6 = 6,
	Item7 = 7,
	Item8 = 8,
	Item9 = 9,
	Item10 = 10,
	Item11 = 11,
	Item12 = 12,
	Item13 = 13,
	Item14 = 14,
	Item15 = 15,
	Item16 = 16,
	Item17 = 17,
	Item18 = 18,
	Item19 = 19,
	Item20 = 20,
	Item21 = 21,
	Item22 = 22,
	Item4095 = 4095,
	Item4096 = 4096
}

public interface ISampleHeader
{
	bool IsFlagged { get; }

	uint hdcfe { get; }
}
public struct hdcfl : ISampleHeader
{
	public uint Header;
	public float Data;
	public bool IsFlagged
	{
		get
		{
			// Shifting right by 31 leaves only the top bit, so 0x80000005 gives 1 (flagged) and
			// 0x00000005 gives 0.
			return (this.Header >> 31) == 1;
		}
	}
	public uint hdcfe
	{
		get
		{
			// Masking with 0x7FFFFFFF clears bit 31, so 0x80000005 yields 5.
			return this.Header & 2147483647u;
		}
	}
	public float hdcfc
	{
		get
		{
			return this.Data;
		}
	}
}
public struct hdcfm : ISampleHeader
{
	public uint Header;
	public double Data;
	public bool IsFlagged
	{
		get
		{
			return (this.Header >> 31) == 1;
		}
	}
	public uint hdcfe
	{
		get
		{
			return this.Header & 2147483647u;
		}
	}
	public double hdcfc
	{
		get
		{
			return this.Data;
		}
	}
}
public struct hdcfn : ISampleHeader
{
	public uint Header;
	public short Data;
	public bool IsFlagged
	{
		get
		{
			return (this.Header >> 31) == 1;
		}
	}
	public uint hdcfe
	{
		get
		{
			return this.Header & 2147483647u;
		}
	}
	public short hdcfc
	{
		get
		{
			return this.Data;
		}
	}
}
public struct hdcfo : ISampleHeader
{
	public uint Header;
	public int Data;
	public bool IsFlagged
	{
		get
		{
			return (this.Header >> 31) == 1;
		}
	}
	public uint hdcfe
	{
		get
		{
			return this.Header & 2147483647u;
		}
	}
	public int hdcfc
	{
		get
		{
			return this.Data;
		}
	}
}
public struct hdcfp : ISampleHeader
{
	public uint Header;
	public bool IsFlagged
	{
		get
		{
			// Tests bit 31 directly, which gives the same result as the shift used in the other
			// structs.
			return ((this.Header & 2147483648u) != 0);
		}
	}
	public uint hdcfe
	{
		get
		{
			// Keeps only the low 30 bits because bit 30 is read separately as hdcfb, so 0xC0000003
			// yields 3.
			return this.Header & 1073741823u;
		}
	}
	public bool hdcfb
	{
		get
		{
			// Reads bit 30 of the header, so 0xC0000003 gives true.
			return ((this.Header & 1073741824u) != 0);
		}
	}
}
