/*
 * Makes every cell this column creates an image-and-text cell, by installing one as the column's
 * cell template.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    public class DataGridViewImageTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewImageTextBoxColumn()
        {
            this.CellTemplate = new DataGridViewImageTextBoxCell();
        }
    }
}
