/*
 * Exception for a call made in the wrong state.
 */
using System;

namespace qualelia.HD.Client.Interfaces
{
    public class OperationOrderException : Exception
    {
        private int state;
        private string operation;

        public OperationOrderException(int state, string operation)
        {
            this.state = state;
            this.operation = operation;
        }

        public override string Message
        {
            // The message is built on each read; state 2 with operation "Write" gives Operation
            // order is incorrect (state='2' operation='Write').
            get { return string.Format("Operation order is incorrect (state='{0}' operation='{1}')", this.state, this.operation); }
        }
    }
}
