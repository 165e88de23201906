/*
 * Classifies write fault codes by value: zero or above is success, and anything above recoverable
 * counts as recoverable, so -9999 is recoverable and -10000 is not.
 */
namespace qualelia.HD.Common
{
    public static class HdWriteFaultsExtensions
    {
        public static int recoverable = -10000;

        public static bool IsRecoverable(this HdWriteFault fault)
        {
            return (int)fault > recoverable;
        }

        public static bool WriteSuccessful(this HdWriteFault fault)
        {
            return (int)fault >= 0;
        }
    }
}
