namespace OCDIAG.Data
{
    /// <summary>
    /// The part of the configuration that tells which applications the main window shows.
    /// </summary>
    public interface IUIConfig
    {
    }
}
