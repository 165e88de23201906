/// <summary>
/// Operation an administrator performs, passed to a restarted instance as /opadmin:n, so the
/// numbers are part of the command line.
/// </summary>
internal enum hdstatcd
{
	// nothing to do
	hdstata = 0,
	// toggle the service start mode (automatic / manual)
	hdstatb = 1,
	// change the language
	hdstatc = 2,
	// change the language and restart the service
	hdstatd = 3
}
