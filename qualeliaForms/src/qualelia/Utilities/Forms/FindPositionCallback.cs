namespace qualelia.Utilities.Forms
{
	/// <summary>
	/// Where a tree shows itself after it was filled again: FindSelected brings the selected
	/// node back into view.
	/// </summary>
	public enum FindPositionCallback
	{
		FindSelected
	}
}
