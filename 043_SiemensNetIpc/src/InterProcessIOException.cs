namespace Siemens.Net.Ipc
{
    using System;

    /// <summary>
    /// Thrown when a pipe operation fails. ErrorCode holds the Win32 error number the failure
    /// stands for, e.g. 109 when the peer has closed its end and 232 when the pipe is being closed.
    /// </summary>
    [Serializable]
    public class InterProcessIOException : Exception
    {
        public readonly uint ErrorCode;

        public InterProcessIOException(string text, uint errorCode)
            : base(text)
        {
            ErrorCode = errorCode;
        }

        public InterProcessIOException(string text, uint errorCode, Exception inner)
            : base(text, inner)
        {
            ErrorCode = errorCode;
        }
    }
}
