/// <summary>
/// Start mode of the HD service as the Start value in its registry key holds it.
/// </summary>
internal enum hdstatbl
{
	// started automatically
	hdstatc = 2,
	// started on demand
	hdstatd = 3
}
