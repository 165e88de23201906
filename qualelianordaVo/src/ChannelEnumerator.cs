/*
 * Walks every channel in a file reader's native channel array. Each read of Current wraps the
 * pointer at the current index in a new QualeliaFileChannelReader. MoveNext must be called before
 * Current, since the index starts before the first element.
 */
using System;
using System.Collections.Generic;

namespace qualelia.nordaVo
{
    class ChannelEnumerator : IEnumerator<QualeliaChannelReader>
    {
        int index;
        bool m_bDoKeys;
        internal ChannelEnumerator(QualeliaFileReader file)
        {
            // Starting at -1 makes the first MoveNext land on element 0.
            index = -1;
            fileReader = file;
        }
        private QualeliaFileReader fileReader;

        public unsafe bool MoveNext()
        {
            ++index;
            // With an array of size 3, index takes the values 0, 1 and 2 and returns true each
            // time, then reaches 3 and returns false.
            return index < fileReader.m_file->channels.size;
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
            index = -1;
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
