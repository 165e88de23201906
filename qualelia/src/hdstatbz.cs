using System;

/// <summary>
/// Type of a network share (hdstatca): the base types disk, printer, device and IPC, and the flag
/// of a special (administrative) share.
/// </summary>
[Flags]
internal enum hdstatbz : uint
{
	// disk
	hdstata = 0,
	// printer
	hdstatb = 1,
	// device
	hdstatc = 2,
	// IPC
	hdstatd = 3,
	// special share
	hdstate = 0x80000000
}
