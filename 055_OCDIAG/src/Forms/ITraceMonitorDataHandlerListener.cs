namespace OCDIAG.Forms
{
    /// <summary>
    /// Told by TraceMonitorDataHandler what its reading thread is doing. The calls come from that
    /// thread.
    /// </summary>
    public interface ITraceMonitorDataHandlerListener
    {
        void isStarted();

        void isStopped();

        void isReading();

        void isWaitingForInput();
    }
}
