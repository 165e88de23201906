namespace qualelia.Utilities.Interfaces
{
	/// <summary>
	/// Named settings grouped in sections.
	/// </summary>
	public interface IProfiler
	{
		string ReadProfileString(string section, string entry, string defaultValue);

		void WriteProfileString(string section, string entry, string value);

		void DeleteValue(string section, string entry);
	}
}
