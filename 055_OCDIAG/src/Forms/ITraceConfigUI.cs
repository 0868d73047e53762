namespace OCDIAG.Forms
{
    /// <summary>
    /// A trace settings screen that TraceConfigurationInformer keeps informed of global trace
    /// actions.
    /// </summary>
    public interface ITraceConfigUI
    {
        /// <summary>
        /// Shows the stored settings again.
        /// </summary>
        void refreshContent();

        /// <summary>
        /// Switches all traces of the screen on or off.
        /// </summary>
        void traceOnOff(bool on);

        /// <summary>
        /// Writes the default trace settings.
        /// </summary>
        void setDefaultTraceSettings();

        /// <summary>
        /// Writes the default trace settings below the current trace root.
        /// </summary>
        void adjustTraceSettings();

        /// <summary>
        /// Called after the trace root has been changed.
        /// </summary>
        void traceRootChanged();

        bool isTraceOn();
    }
}
