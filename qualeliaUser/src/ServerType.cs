/*
 * Server kinds, with None as zero and the others numbered 1 and 2.
 */
namespace qualelia.User
{
	public enum ServerType
	{
		None = 0,
		qualeliaPDA,
		qualeliaHD
	}
}
