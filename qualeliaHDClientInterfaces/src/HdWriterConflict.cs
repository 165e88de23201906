namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    /// How the writer settles a conflict the server reported; the caller sets it and sends the
    /// configuration again.
    /// </summary>
    public enum HdWriterSolution
    {
        NoSolution,
        Ignore,
    }

    /// <summary>
    /// A conflict between a writer configuration and the store, listed in IHdWriterSummary.Conflicts.
    /// </summary>
    public class HdWriterConflict
    {
        public HdWriterSolution Solution { get; set; }
    }
}
