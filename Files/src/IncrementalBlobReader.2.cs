/*
 * Binds three non-public channel-reader methods (init, read and stop of an incremental blob read)
 * to typed delegates through reflection, and tracks the token of the active session. Init stores
 * the data type, derives the x-base type and the non-equidistant flag, and receives the token plus
 * time and position spacing; a token of 0 means inactive. The spacing properties convert the
 * stored float spacings by data type, and Stop ends the session and clears the token.
 */
using System;
using System.Reflection;
using qualelia.HD.Common;
using qualelia.nordaVo;
using qualelia.Logging;

internal class IncrementalBlobReader
{
    private ulong m_nToken;
    private bool m_bFirstBlock;
    private int m_percentVal;
    private float m_timeSpacing;
    private float m_posSpacing;
    private qualelia.HD.Common.DataTypeX m_dataType;
    private long m_defaultSectionClockTicks;
    private InitIncrementalBlobReadDelegate m_DelegInitIncrementalBlobRead;
    private IncrementalBlobReadDelegate m_DelegIncrementalBlobRead;
    private StopIncrementalBlobReadDelegate m_DelegStopIncrementalBlobRead;

    /// <summary>
    /// A null channel leaves every delegate null, so Init returns early and the reader stays
    /// inactive. CreateDelegate throws if a method is missing or its signature does not match.
    /// </summary>
    public IncrementalBlobReader(QualeliaFileChannelReader channel)
    {
        m_nToken = 0;
        m_defaultSectionClockTicks = 0L;
        m_timeSpacing = float.NaN;
        m_posSpacing = float.NaN;
        m_dataType = qualelia.HD.Common.DataTypeX.EquiTime;
        m_percentVal = hdcfj.hdcfdz;
        if (channel != null)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            m_DelegInitIncrementalBlobRead = Delegate.CreateDelegate(typeof(InitIncrementalBlobReadDelegate), channel, channel.GetType().GetMethod("InitIncrementalBlobRead", flags)) as InitIncrementalBlobReadDelegate;
            m_DelegIncrementalBlobRead = Delegate.CreateDelegate(typeof(IncrementalBlobReadDelegate), channel, channel.GetType().GetMethod("IncrementalBlobRead", flags)) as IncrementalBlobReadDelegate;
            m_DelegStopIncrementalBlobRead = Delegate.CreateDelegate(typeof(StopIncrementalBlobReadDelegate), channel, channel.GetType().GetMethod("StopIncrementalBlobRead", flags)) as StopIncrementalBlobReadDelegate;
        }
    }

    public bool IsActive()
    {
        return m_nToken != 0UL;
    }
    public bool IsFirstBlock()
    {
        return m_bFirstBlock;
    }

    public ulong Token
    {
        get
        {
            // Reports ulong.MaxValue instead of 0 while no session is active.
            return m_nToken != 0UL ? m_nToken : ulong.MaxValue;
        }
    }

    public long PosSpacing
    {
        get
        {
            // EquiTime treats the spacing as seconds and converts it to ticks (0.001 × 10,000,000
            // = 10,000). EquiLength multiplies it by 1000, and other types give 0. The cast
            // truncates fractions.
            if (m_dataType == qualelia.HD.Common.DataTypeX.EquiTime)
                return (long)(m_posSpacing * TimeSpan.FromSeconds(1.0).Ticks);
            else if (m_dataType == qualelia.HD.Common.DataTypeX.EquiLength)
                return (long)(m_posSpacing * 1000f);
            else
                return 0L;
        }
    }

    public int TimeSpacing
    {
        get
        {
            // Same conversion as PosSpacing but narrowed to int, so for EquiTime a spacing above
            // about 214.7 s does not fit.
            if (m_dataType == qualelia.HD.Common.DataTypeX.EquiTime)
                return (int)(m_timeSpacing * TimeSpan.FromSeconds(1.0).Ticks);
            else if (m_dataType == qualelia.HD.Common.DataTypeX.EquiLength)
                return (int)(m_timeSpacing * 1000f);
            else
                return 0;
        }
    }

    public long DefaultSectionTicks
    {
        get
        {
            return m_defaultSectionClockTicks * 10L;
        }
    }

    public void Init(qualelia.HD.Common.DataTypeX eDataType)
    {
        // Without a bound init method, the data type is not stored either.
        if (m_DelegInitIncrementalBlobRead == null)
            return;
        m_dataType = eDataType;
        try
        {
            bool nonEquidistant = m_dataType == qualelia.HD.Common.DataTypeX.NequiTime || m_dataType == qualelia.HD.Common.DataTypeX.NequiLength;
            XBaseType xBaseType = XBaseType.StandardVirtual;
            if (m_dataType.IsTime())
                xBaseType = XBaseType.Time;
            else if (m_dataType.IsLength())
                xBaseType = XBaseType.Length;
            // The delegate writes both spacing fields directly through its out parameters.
            m_nToken = m_DelegInitIncrementalBlobRead(xBaseType, nonEquidistant, out m_timeSpacing, out m_posSpacing);
        }
        catch (Exception ex)
        {
            // A failed init leaves the reader inactive and is logged instead of rethrown.
            m_nToken = 0UL;
            qualeliaLogger.Log(ex);
        }
    }
    public void Stop()
    {
        if (m_DelegStopIncrementalBlobRead != null)
        {
            try
            {
                m_DelegStopIncrementalBlobRead();
            }
            catch (Exception ex)
            {
                qualeliaLogger.Log(ex);
            }
        }
        // Cleared even when the stop delegate is missing or throws.
        m_nToken = 0UL;
    }

    private delegate ulong InitIncrementalBlobReadDelegate(XBaseType basetype, bool nonEquidistant, out float fTimeSpacing, out float fPosSpacing);
    private unsafe delegate ulong IncrementalBlobReadDelegate(void* pblob, int lSize, out int plBlobRead, out long plStart);
    private delegate void StopIncrementalBlobReadDelegate();
}
