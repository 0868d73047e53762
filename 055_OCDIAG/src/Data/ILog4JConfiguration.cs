namespace OCDIAG.Data
{
    /// <summary>
    /// Trace settings of one application kept in a log4j configuration file.
    /// </summary>
    public interface ILog4JConfiguration
    {
    }
}
