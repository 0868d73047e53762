namespace OCDIAG.Forms
{
    /// <summary>
    /// Shows progress and results in the status line of the main window.
    /// </summary>
    public interface IStatusLineHandler
    {
        void setStatusLabel(string text);
    }
}
