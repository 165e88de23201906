using System;

/// <summary>
/// State of a licence (hdstatc) as the server reports it.
/// </summary>
[Flags]
internal enum hdstatb
{
	// the licence container was found
	hdstata = 1,
	// the licence is valid
	hdstatb = 2,
	// the update period (EUP) of the licence covers this build
	hdstatc = 4,
	hdstatd = 8,
	hdstate = 16,
	// nothing known yet
	hdstatf = 0
}
