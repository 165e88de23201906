/*
 * Exception that carries the HdWriteFault describing a failed write alongside its message.
 */
using System;

namespace qualelia.HD.Common
{
    public class HdWriterException : Exception
    {
        public HdWriteFault Fault { get; }
        public HdWriterException(HdWriteFault fault, string message) : base(message) => Fault = fault;
    }
}
