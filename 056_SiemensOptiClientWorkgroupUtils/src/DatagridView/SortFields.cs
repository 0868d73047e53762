namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>Editable conference - fields to be used for sorting</summary>
    public enum SortFields
    {
        /// <summary>
        /// SortName is the zero value and the default sort field.
        /// </summary>
        SortName,
        FullName,
        Default = SortName
    } // end of enum SortFields

} // end of namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
