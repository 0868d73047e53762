/*
 * Text-box column for the Windows Forms DataGrid whose mapping, header, width, alignment,
 * read-only flag, format and null text are all set through one constructor.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Siemens.OptiClient.NotesDirectory
{
    internal class DataGridTextColumn : DataGridTextBoxColumn
    {
        public DataGridTextColumn(string mappingName, string headerText, int width, HorizontalAlignment alignment, bool readOnly, string format, string nullText)
        {
            this.MappingName = mappingName;
            this.HeaderText = headerText;
            this.Width = width;
            this.Alignment = alignment;
            this.ReadOnly = readOnly;
            this.Format = format;
            this.NullText = nullText;
        }

        protected override void Edit(System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            // Opening the editor is skipped entirely while the column is read-only, whatever
            // readOnly value the grid passes in for this call.
            if (!this.ReadOnly)
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
        }
    }
}
