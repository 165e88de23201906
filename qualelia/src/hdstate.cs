/// <summary>
/// Holds only named integer constants, most between 17000 and 17999, with no state or methods.
/// </summary>
internal class hdstate
{
    public const int hdstata = 17000;

    public const int hdstatb = 17010;
    public const int hdstatc = 17011;

    public const int hdstatd = 17012;

    public const int fd = 17013;

    public const int hdstatf = 17014;

    public const int hdstatg = 17030;
    public const int hdstath = 17031;
    public const int hdstati = 17032;

    public const int hdstatj = 17999;

    /// <summary>
    /// These two values sit outside the 17000 to 17999 band used above.
    /// </summary>
    public const int hdstatk = 20029;
    public const int hdstatl = 20030;
}
