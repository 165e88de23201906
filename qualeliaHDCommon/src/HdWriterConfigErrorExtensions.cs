/*
 * Marks writer config errors as recoverable when their code is above 10000, so 10001 is and 10000
 * is not.
 */
namespace qualelia.HD.Common
{
    public static class HdWriterConfigErrorExtensions
    {
        public static int recoverable = 10000;

        public static bool IsRecoverable(this WriterConfigError fault)
        {
            return (int)fault > recoverable;
        }
    }
}
