using qualelia.HD.Status.Properties;

/// <summary>
/// Texts of the program in the current language.
/// </summary>
internal static class Utils
{
	/// <summary>
	/// The text of the program's resource of that name.
	/// </summary>
	public static string hdcb(string name)
	{
		return Resources.ResourceManager.GetString(name, Resources.Culture);
	}
}
