namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>Editable conference - types of conference final sort order</summary>
    public enum Grouping
    {
        /// <summary>
        /// Declaration order fixes the underlying values at 0 to 4, so reordering members changes
        /// them.
        /// </summary>
        None,
        ActiveConference,
        Conferences,
        Workgroups,
        Contacts
    } // end of enum Grouping

} // end of namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
