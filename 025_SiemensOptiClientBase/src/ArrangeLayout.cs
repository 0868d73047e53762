namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Enums for several window arrange layout options
    /// </summary>
    public enum ArrangeLayout
    {
        /// <summary>
        /// The value 1 is skipped: One_single is 2, and the values after it count up from there.
        /// </summary>
        None,
        One_single = 2,
        Two_divided50,
        Two_divided70,
        Two_2Monitors,
        Three_SideBySide,
        Three_Grid,
        Three_2Monitors,
        Cascade
    }


}
