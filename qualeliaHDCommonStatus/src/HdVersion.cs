/*
 * Reports this assembly's version as text, preferring the informational version attribute over the
 * numeric version and caching the first answer in a static field for later calls. It can also
 * split the version into major, minor, build and whatever text the full string carries after those
 * numbers.
 */
using System.Reflection;

namespace qualelia.HD.Common.Status
{
  public class HdVersion
  {
    private static string cachedVersion;

    public static string GetVersion()
    {
      if (cachedVersion != null)
      {
        return cachedVersion;
      }

      // Load the InformationalVersion if available
      AssemblyInformationalVersionAttribute infoVersioAttr = typeof(HdVersion).Assembly.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute;
      if (infoVersioAttr != null)
      {
        cachedVersion = infoVersioAttr.InformationalVersion;
      }
      else
      {
        // ToString(3) keeps only major.minor.build, for example "2.5.1".
        cachedVersion = typeof(HdVersion).Assembly.GetName().Version.ToString(3);
      }
      return cachedVersion;
    }

    public static void GetVersionInfo(out int major, out int minor, out int build, out string suffix)
    {
      System.Version v = typeof(HdVersion).Assembly.GetName().Version;
      major = v.Major;
      minor = v.Minor;
      build = v.Build;
      string versionStart = $"{major}.{minor}.{build}";
      string versionFull = GetVersion();
      // Takes every character past the numeric prefix's length: with the full string "2.5.1-beta"
      // and the prefix "2.5.1", five characters are skipped and the suffix is "-beta".
      if (versionFull.Length > versionStart.Length)
      {
        suffix = versionFull.Substring(versionStart.Length);
      }
      else
      {
        suffix = "";
      }
    }
  }
}
