namespace OCDIAG.Data
{
    /// <summary>
    /// Trace settings of one application kept in the registry.
    /// </summary>
    public interface ITraceConfiguration
    {
    }
}
