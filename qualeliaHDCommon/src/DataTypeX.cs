using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
    /// <summary>
    /// Data type, used for signal length classes. Can be distinguished
    /// based on time vs distance and on evenly spread vs unevenly spread.
    /// </summary>
    [DataContract]
    public class DataTypeX : Enumeration
    {
        /// <summary>
        /// Specifies a evenly spaced tima-series. The signal is given at certain
        /// uniform time intervals (e.g. every millisecond), which results in offset
        /// based on the index and sample rate.
        /// </summary>
        public static DataTypeX EquiTime = new DataTypeX(0);

        /// <summary>
        /// Specifies a not-evenly spaced time-series. The signal is accompanied by
        /// a time signal that specifies exactly when the data is given.
        /// </summary>
        public static DataTypeX NequiTime = new DataTypeX(1);

        /// <summary>
        /// Specifies a evenly spaced length-series. Data is given at uniformly spaced
        /// position intervals (e.g. every centimeter), regardless of time.
        /// </summary>
        public static DataTypeX EquiLength = new DataTypeX(2);

        /// <summary>
        /// Specifies a not-evenly spaced length-series. The signal is accompanied by
        /// a length signal that specifies exaclt where the data is given.
        /// </summary>
        public static DataTypeX NequiLength = new DataTypeX(3);

        /// <summary>
        /// IsTime and IsLength depend on these index values: 0 and 1 are time, 2 and 3 are length.
        /// Renumbering breaks both.
        /// </summary>
        private DataTypeX(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// Fore convenience and speed, create these values using (DataTypeX)index
        /// </summary>
        /// <param name="index"></param>
        public static explicit operator DataTypeX(int index)
        {
            // The index is not checked. A value outside 0..3 gives false from both IsTime and
            // IsLength.
            return new DataTypeX(index);
        }

        /// <summary>
        /// true if the data is a time-series, i.e. equitime, nequitime
        /// </summary>
        public bool IsTime()
        {
            return (index == 0 || index == 1);
        }

        /// <summary>
        /// true if data is indexed by distance, i.e. equilength, nequilength
        /// </summary>
        public bool IsLength()
        {
            return (index == 2 || index == 3);
        }
    }
}
