/*
 * A Windows Forms panel that repaints itself when the shared OptiClientSchema raises Changed, and
 * raises ToolTipTextChanged whenever its tooltip text is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms {
    /// <summary>
    /// Summary description for Panel.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel {

        public event EventHandler ToolTipTextChanged;

        private string m_sToolTipText = "";

        public Panel()
            : base() {
            // The static event keeps this panel reachable until Dispose unsubscribes it.
            OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // A new delegate still removes the handler, since delegates compare equal by
                // target and method.
                OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
            }
            base.Dispose(disposing);
        }


        protected virtual void ColorScheme_Changed(EventArgs e) {
            this.Invalidate();
        }

        [DefaultValue("")]
        [Description("Sets or gets the Text for a ToolTip")]
        public string ToolTipText {
            get {
                return m_sToolTipText;
            }
            set {
                m_sToolTipText = value;
                // Raised on every set, even when the text is unchanged.
                if (ToolTipTextChanged != null) ToolTipTextChanged(this, new System.EventArgs());
            }
        }
    }
}
