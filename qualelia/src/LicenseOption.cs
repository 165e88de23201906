/*
 * Holds one option: ek is set by the constructor, plus two integers. CompareTo orders options by
 * ek, and ToString prefers the product table's display text.
 */
using System;

internal class hdstata : IComparable<hdstata>
{
    public int ek;

    public int hdstatb;

    public int hdstatc;

    public hdstata(int id)
    {
        ek = id;
    }

    public override string ToString()
    {
        string text = hdstatd.hdstata(ek, hdstatb);
        if (!string.IsNullOrEmpty(text))
        {
            return text;
        }
        return base.ToString();
    }

    public int CompareTo(hdstata other)
    {
        return ek - other.ek;
    }
}
