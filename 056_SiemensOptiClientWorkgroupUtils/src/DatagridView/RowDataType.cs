namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>Editable conference - data types of the shown rows</summary>
    public enum RowDataType
    {
        /// <summary>
        /// None is the zero value, so an unset RowDataType field reads as None.
        /// </summary>
        None,
        Grouping,
        Conference,
        ConferenceMember,
        Group,
        Contact,
        ContactGroup
    } // end of enum RowDataType

} // end of namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
