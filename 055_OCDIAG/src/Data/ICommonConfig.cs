namespace OCDIAG.Data
{
    /// <summary>
    /// The common part of the configuration: title, trace roots and zip file name.
    /// </summary>
    public interface ICommonConfig
    {
    }
}
