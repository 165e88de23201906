namespace qualelia.SqlDialect
{
	/// <summary>
	/// Column types a time period info field can have in the database; stored as its int value.
	/// </summary>
	public enum DbDataType
	{
		Text = 0,
		Integer = 1,
		BigInteger = 2,
		Float = 3,
		Double = 4,
		Boolean = 5,
		DateTime = 6,
	}
}
