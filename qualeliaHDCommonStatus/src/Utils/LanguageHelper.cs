/*
 * Lists the cultures the user interface can offer. English always comes first, followed by each
 * subdirectory of the path whose name is a culture and that holds a *.resources.dll file.
 * User-defined custom cultures are skipped.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace qualelia.HD.Common.Status.Utils
{
  public static class LanguageHelper
  {
    public static List<CultureInfo> GetAvailableCultures(string path)
    {
      List<CultureInfo> result = new List<CultureInfo>();
      result.Add(new CultureInfo("en"));

      // A null path yields English alone.
      if (path == null)
        return result;

      var rm = new DirectoryInfo(path);
      foreach (DirectoryInfo dir in rm.GetDirectories())
      {
        try
        {
          if (dir.EnumerateFiles("*.resources.dll").Any())
          {
            // Folder names that are not cultures throw CultureNotFoundException, which the catch
            // below swallows so the folder is skipped.
            CultureInfo ci = new CultureInfo(dir.Name);
            if (!ci.CultureTypes.HasFlag(CultureTypes.UserCustomCulture))
              result.Add(ci);
          }
        }
        catch (CultureNotFoundException)
        { }
      }
      return result;
    }
  }
}
