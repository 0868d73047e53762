namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>Editable conference - sorting modes</summary>
    public enum SortModes
    {
        /// <summary>
        /// Marked obsolete with the error flag, so any use of CheckBox fails to compile, yet it
        /// still holds value zero.
        /// </summary>
        [System.Obsolete("Please don't use it", true)]
        CheckBox,

        /// <summary>
        /// Editable conference - type of sorting
        /// </summary>
        Type,

        /// <summary>
        /// Editable conference - name of the row's owner
        /// </summary>
        Name
    } // end of enum SortModes

} // end of namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
