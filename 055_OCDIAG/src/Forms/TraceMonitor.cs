/*
 * Displays a trace file's lines and, after Start, any lines appended to it later. The data handler
 * calls back from its reader thread through writeLine, writeLines and the is* status methods. Each
 * callback is sent to the form's thread through onUIThread. Open creates one handler per file,
 * Start and Stop forward to it, and closing the form closes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Shows a trace file with line numbers and, while started, the lines written to it
    /// afterwards. TraceMonitorDataHandler reads the file on its own thread.
    /// </summary>
    public class TraceMonitor : Form, ITraceMonitorDataHandlerListener
    {
        private TraceMonitorDataHandler _handler = null;
        private TextBox textBox_Trace;
        private Button button_Open;
        private Button button_Start;
        private Button button_Stop;
        private Label label_Status;

        public TraceMonitor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens a file and shows its lines; the monitor stays stopped until Start.
        /// </summary>
        public void open(string file)
        {
            // The previous handler is closed before a new one is made, so two readers never write
            // into the same box.
            closeHandler();
            textBox_Trace.Clear();
            this.Text = "Trace monitor - " + file;
            _handler = new TraceMonitorDataHandler(this, file, this);
        }

        public void writeLines(List<string> lines)
        {
            // The lines are joined with no separator, so any line breaks must already be in the
            // strings; one append per batch means one UI call.
            writeLine(String.Concat(lines.ToArray()));
        }

        public void writeLine(string line)
        {
            onUIThread(delegate { textBox_Trace.AppendText(line); });
        }

        #region ITraceMonitorDataHandlerListener Members

        public void isStarted()
        {
            onUIThread(delegate { setButtons(true); label_Status.Text = "started"; });
        }

        public void isStopped()
        {
            onUIThread(delegate { setButtons(false); label_Status.Text = "stopped"; });
        }

        public void isReading()
        {
            onUIThread(delegate { label_Status.Text = "reading..."; });
        }

        public void isWaitingForInput()
        {
            // The file has been read to its end but is not yet followed, so Start is enabled and
            // Stop disabled.
            onUIThread(delegate { setButtons(false); label_Status.Text = "file read, press Start to follow it"; });
        }

        #endregion

        private void setButtons(bool started)
        {
            // Start and Stop are always set to opposite states.
            button_Start.Enabled = !started;
            button_Stop.Enabled = started;
        }

        /// <summary>
        /// Runs the action on the form's thread; once the form is closed it is dropped.
        /// </summary>
        private void onUIThread(MethodInvoker action)
        {
            // A callback that arrives before the window exists or after it is disposed would throw
            // in BeginInvoke, so it is skipped.
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void closeHandler()
        {
            if (_handler != null)
            {
                _handler.close();
                _handler = null;
            }
        }

        private void button_Open_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Select the trace file to monitor";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    open(dialog.FileName);
                }
            }
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            if (_handler != null)
                _handler.start();
        }

        private void button_Stop_Click(object sender, EventArgs e)
        {
            if (_handler != null)
                _handler.stop();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Ends the reading thread, which would otherwise keep the process alive.
            closeHandler();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.textBox_Trace = new TextBox();
            this.button_Open = new Button();
            this.button_Start = new Button();
            this.button_Stop = new Button();
            this.label_Status = new Label();
            this.SuspendLayout();
            // 
            // textBox_Trace
            // 
            this.textBox_Trace.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_Trace.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            this.textBox_Trace.Location = new Point(12, 41);
            this.textBox_Trace.MaxLength = 0;
            this.textBox_Trace.Multiline = true;
            this.textBox_Trace.Name = "textBox_Trace";
            this.textBox_Trace.ReadOnly = true;
            this.textBox_Trace.ScrollBars = ScrollBars.Both;
            this.textBox_Trace.Size = new Size(660, 400);
            this.textBox_Trace.WordWrap = false;
            // 
            // button_Open
            // 
            this.button_Open.Location = new Point(12, 12);
            this.button_Open.Name = "button_Open";
            this.button_Open.Size = new Size(75, 23);
            this.button_Open.Text = "Open...";
            this.button_Open.Click += new EventHandler(this.button_Open_Click);
            // 
            // button_Start
            // 
            this.button_Start.Enabled = false;
            this.button_Start.Location = new Point(93, 12);
            this.button_Start.Name = "button_Start";
            this.button_Start.Size = new Size(75, 23);
            this.button_Start.Text = "Start";
            this.button_Start.Click += new EventHandler(this.button_Start_Click);
            // 
            // button_Stop
            // 
            this.button_Stop.Enabled = false;
            this.button_Stop.Location = new Point(174, 12);
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.Size = new Size(75, 23);
            this.button_Stop.Text = "Stop";
            this.button_Stop.Click += new EventHandler(this.button_Stop_Click);
            // 
            // label_Status
            // 
            this.label_Status.AutoSize = true;
            this.label_Status.Location = new Point(260, 17);
            this.label_Status.Name = "label_Status";
            this.label_Status.Text = "no file";
            // 
            // TraceMonitor
            // 
            this.ClientSize = new Size(684, 453);
            this.Controls.Add(this.textBox_Trace);
            this.Controls.Add(this.button_Open);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.label_Status);
            this.Name = "TraceMonitor";
            this.Text = "Trace monitor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
