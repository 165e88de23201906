namespace qualelia.HD.Client.Interfaces
{
	/// <summary>
	/// How numeric samples are converted before they are handed out.
	/// </summary>
	public enum HdNumericDataMode
	{
		Raw,
		Auto,
		ToSingle,
		ToDouble,
		ScalableIntToSingle,
		ScalableIntToDouble,
		/// <summary>
		/// Values scaled to their physical unit; the opposite of Raw.
		/// </summary>
		Scaled,
	}
}
