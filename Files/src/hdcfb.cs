/// <summary>
/// Encoding of a measurement file channel's samples, as its "$PDA_Typ" (or the file's "typ")
/// names it: ne_* samples with own times, nr_* plain values, int16/int32/int64/real/double runs
/// of count and value, digital samples in bytes or shorts, text, r3_* runs of the Rle3 layout;
/// hdcfx when no type is named, hdcfy when the name is unknown. The order follows the importer's
/// tables of data types.
/// </summary>
public enum hdcfb
{
    hdcfa, // ne_bool
    hdcfb, // nr_int16, ne_int16
    hdcfc, // nr_int16dualscale, ne_int16dualscale
    hdcfd, // nr_int32, ne_int32
    hdcfe, // nr_int64
    hdcff, // nr_real, ne_real
    hdcfg, // nr_double, ne_double
    hdcfh, // digital, one channel: byte runs
    hdcfi, // digital, two or more channels: short runs
    hdcfj, // int16
    hdcfk, // int16dualscale
    hdcfl, // int32
    hdcfm, // int64
    hdcfn, // real
    hdcfo, // double
    hdcfp, // text
    hdcfq, // text, UTF-8
    hdcfr, // r3_bool
    hdcfs, // r3_int16
    hdcft, // r3_int16dualscale
    hdcfu, // r3_int32
    hdcfv, // r3_real
    hdcfw, // r3_double
    hdcfx, // none named
    hdcfy, // unknown
}
