namespace qualelia.Icons.Gui.Standard
{
	/// <summary>
	/// Whether an image keeps the pixel size asked for or grows with the screen resolution.
	/// </summary>
	public enum QualeliaIconsScalingModes
	{
		None,
		Scaled
	}
}
