/*
 * One sample value, readable as bool, integer, float, double or string, together with its raw type
 * and any scale gain and offset.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdChannelValue
    {
        bool Valid { get; }
        Type RawType { get; }

        bool Scaled { get; }
        double ScaleGain { get; }
        double ScaleOffset { get; }

        bool BoolValue { get; }
        long LongValue { get; }
        float FloatValue { get; }
        double DoubleValue { get; }
        string StringValue { get; }

        IHdChannelValue Clone();
    }

    /// <summary>
    /// The typed form adds the value as T and the Raw reads at fixed widths.
    /// </summary>
    public interface IHdChannelValue<T> : IHdChannelValue
    {
        T TValue { get; }

        bool RawBoolValue { get; }
        short RawInt16Value { get; }
        int RawInt32Value { get; }
        long RawInt64Value { get; }
        float RawFloatValue { get; }
        double RawDoubleValue { get; }
        string RawStringValue { get; }
    }
}
