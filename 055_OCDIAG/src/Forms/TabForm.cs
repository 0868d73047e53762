/*
 * Shows a sorted list of string pairs in a read-only, auto-sized grid that fills a window titled
 * by the caller. The constructor stores the list, builds the grid, then binds it through a
 * BindingSource. Any exception is written to the console instead of propagating, which can leave
 * the form without data.
 */
namespace OCDIAG.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class TabForm : Form
    {
        private IContainer components = null;
        private DataGridView dataGridView_Tab;
        private SortedList<string, string> enviroment;

        public TabForm(string title, SortedList<string, string> env)
        {
            try
            {
                this.enviroment = env;
                // This must run before the grid is touched, because it is what creates
                // dataGridView_Tab.
                this.InitializeComponent();
                this.Text = title;
                BindingSource source = new BindingSource();
                source.DataSource = env;
                this.dataGridView_Tab.DataSource = source;
                base.Activate();
                base.Refresh();
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception " + exception.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGridView_Tab = new DataGridView();
            ((ISupportInitialize)this.dataGridView_Tab).BeginInit();
            base.SuspendLayout();
            this.dataGridView_Tab.AllowUserToAddRows = false;
            this.dataGridView_Tab.AllowUserToDeleteRows = false;
            this.dataGridView_Tab.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView_Tab.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_Tab.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Tab.Dock = DockStyle.Fill;
            this.dataGridView_Tab.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Tab.Name = "dataGridView_Tab";
            this.dataGridView_Tab.ReadOnly = true;
            this.dataGridView_Tab.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView_Tab.Size = new System.Drawing.Size(0x3b2, 0x1bd);
            this.dataGridView_Tab.TabIndex = 0;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            base.ClientSize = new System.Drawing.Size(0x3b2, 0x1bd);
            base.Controls.Add(this.dataGridView_Tab);
            base.Name = "TabForm";
            this.Text = " ";
            ((ISupportInitialize)this.dataGridView_Tab).EndInit();
            base.ResumeLayout(false);
        }
    }
}
