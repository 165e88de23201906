/*
 * Holds a static product table and the day-number helpers the license classes use. hdstata turns
 * an option's product id and quantity into display text, and hdstatb and DateToDay convert between
 * whole-day counts and dates measured from one fixed base date.
 */
using System;
using System.Linq;

internal static class hdstatd
{
    public class ProductInfo
    {
        public int Id;

        public int Code;

        public string Name;

        public hdstatd.ProductKind Kind;

        public ProductInfo(int id, int code, string name, hdstatd.ProductKind kind)
        {
            Id = id;
            Code = code;
            Name = name;
            Kind = kind;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum ProductKind
    {
        Flag,
        Count,
        Signals,
        Package
    }

    public static ProductInfo[] Products = new ProductInfo[10]
    {
        new ProductInfo(17010, 80, "qualeliaHD-Server Signals", ProductKind.Signals),
        new ProductInfo(17011, 81, "qualeliaHD-Server Stores", ProductKind.Count),
        new ProductInfo(17012, 82, "qualeliaHD-Server Clients", ProductKind.Count),
        new ProductInfo(17030, 84, "qualeliaHD-Server API Read", ProductKind.Flag),
        new ProductInfo(17031, -1, "qualeliaHD-Server API Write", ProductKind.Flag),
        new ProductInfo(20029, 40, "qualeliaQPanel V6", ProductKind.Count),
        new ProductInfo(20030, 148, "qualeliaQPanel", ProductKind.Package),
        new ProductInfo(17032, -1, "qualeliaHD-Server-OPC-UA-Server+", ProductKind.Flag),
        new ProductInfo(17013, -1, "qualeliaHD-Server Time Period Stores", ProductKind.Count),
        new ProductInfo(17014, -1, "qualeliaHD-Server Ultra Time Period Stores", ProductKind.Count)
    };

    /// <summary>
    /// Unknown ids give null, and the option class's ToString then falls back to its default text.
    /// Flag products show only the name, int.MaxValue shows "Name (Unlimited)", and any other
    /// quantity, say 5, gives "Name (5)".
    /// </summary>
    public static string hdstata(int id, int quantity)
    {
        ProductInfo product = Products.FirstOrDefault((ProductInfo p) => p.Id == id);
        if (product == null)
        {
            return null;
        }
        if (product.Kind == ProductKind.Flag)
        {
            return product.Name;
        }
        if (quantity == int.MaxValue)
        {
            return product.Name + " (Unlimited)";
        }
        return string.Format("{0} ({1})", product.Name, quantity);
    }

    public static DateTime hdstatb(int day)
    {
        return new DateTime(2016, 1, 1) + TimeSpan.FromDays(day);
    }

    /// <summary>
    /// Drops the time of day, so it inverts hdstatb for whole days: DateToDay(hdstatb(100)) is 100.
    /// Dates before the base give negative numbers.
    /// </summary>
    public static int DateToDay(DateTime date)
    {
        return (date.Date - new DateTime(2016, 1, 1)).Days;
    }
}
