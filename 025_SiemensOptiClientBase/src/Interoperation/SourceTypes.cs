namespace Siemens.OptiClient.Base.Interoperation
{
    /// <summary>
    /// Explicit values keep each member's numeric meaning stable if the list is reordered.
    /// </summary>
    public enum SourceTypes
    {
        Unknown     = 0,
        Group       = 1,
        Contact     = 2,
        CommAddr    = 3,
        Connection  = 4,
        Command     = 5
    }
}
