/*
 * Range with an absolute start and a relative start that share one span; Start 100, StartRel 0 and
 * Span 20 give Stop 120 and StopRel 20.
 */
using System.Runtime.InteropServices;

namespace qualelia.HD.Client.Interfaces
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ProductRangeInfo
    {
        public long Start;
        public long StartRel;
        public long Span;

        public long Stop
        {
            get { return this.Start + this.Span; }
        }

        public long StopRel
        {
            get { return this.StartRel + this.Span; }
        }
    }
}
