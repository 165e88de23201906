using System;

internal class LicenseOption : IComparable<LicenseOption>
{
    public int Id;

    public int Quantity;

    public int DemoDays;

    public LicenseOption(int id)
    {
        Id = id;
    }

    public override string ToString()
    {
        // Falls back to the type name when the Id is not in the product table.
        string text = LicenseProducts.GetOptionText(Id, Quantity);
        if (!string.IsNullOrEmpty(text))
        {
            return text;
        }
        return base.ToString();
    }

    public int CompareTo(LicenseOption other)
    {
        // Subtraction orders by Id. This assumes the ids are small enough that the difference
        // cannot overflow.
        return Id - other.Id;
    }
}
