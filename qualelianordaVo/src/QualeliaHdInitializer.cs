using qualelia.HD.Client;

namespace qualelia.nordaVo
{
    /// <summary>
    /// Prepares the HD client for the readers of this library: their sessions introduce
    /// themselves to the server as this library.
    /// </summary>
    internal static class QualeliaHdInitializer
    {
        internal static void Init()
        {
            if (HdClient.ProgramName == null)
                HdClient.ProgramName = typeof(QualeliaHdInitializer).Assembly.GetName().Name;
        }
    }
}
