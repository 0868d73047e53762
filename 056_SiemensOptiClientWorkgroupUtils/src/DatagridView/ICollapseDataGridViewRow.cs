using System.Windows.Forms;
using System.Drawing;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>
    /// Summary description for ICollapseDataGridViewRow.
    /// </summary>
    public interface ICollapseDataGridViewRow
    {
        bool CollapseClosed {get;}

        void SetCollapse(bool bClosed);

        /// <summary>
        /// The column and mouse-down point are passed in, so hit-testing the collapse toggle is
        /// left to the row implementation.
        /// </summary>
        bool ProcessCollapse(DataGridViewColumn column, Point pointMouseDown);

    } // end of interface ICollapseDataGridViewRow
}
