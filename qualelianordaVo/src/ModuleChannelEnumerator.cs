/*
 * Walks the contiguous slice of a file reader's native channel array that belongs to one module,
 * making a new QualeliaFileChannelReader on each read of Current. The constructor takes the slice
 * start from Module1.amn and its length from Module1.amo. It then moves the index back by one so
 * the first MoveNext reaches the first channel.
 */
using System;
using System.Collections.Generic;

namespace qualelia.nordaVo
{
    class ModuleChannelEnumerator : IEnumerator<QualeliaChannelReader>
    {
        int index;
        bool m_bDoKeys;
        internal unsafe ModuleChannelEnumerator(QualeliaFileReader file, int module)
        {
            fileReader = file;

            int num = Module1.amn(file.m_file, module);
            startIndex = num;
            // A negative start gives the empty range 0 to 0, so the first MoveNext returns false.
            if (num < 0)
            {
                stopIndex = 0;
                startIndex = 0;
            }
            else
            {
                stopIndex = Module1.amo(file.m_file, module) + startIndex;
            }

            // startIndex keeps this before-first position so Reset starts over from it. For
            // example, start 4 and count 2 give stop 6 and index 3, so MoveNext yields channels 4
            // and 5.
            int num2 = startIndex - 1;
            startIndex = num2;
            index = num2;
        }
        private QualeliaFileReader fileReader;
        private int startIndex;
        private int stopIndex;

        public bool MoveNext()
        {
            ++index;
            return index < stopIndex;
        }

        public unsafe QualeliaChannelReader Current
        {
            get
            {
                QualeliaFileReader outer = fileReader;
                CChannelReader** ptr = outer.m_file->channels.ptr + index;
                return new QualeliaFileChannelReader(outer, *ptr);
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public void Reset()
        {
            index = startIndex;
        }
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
