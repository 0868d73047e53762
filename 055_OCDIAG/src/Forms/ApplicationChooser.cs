/*
 * Modal dialog that lets the user tick which applications to diagnose. The constructor enables a
 * check box only when its ApplicationChoose argument is non-null and toShow() returns true, and
 * presets it from isChecked(). Every other box stays disabled and unselected. One bool field per
 * application mirrors its box, kept in step by CheckedChanged handlers that toggle it. After the
 * dialog closes, callers read the choice through the is...Selected accessors or
 * getSelectedApplications, and tell OK from Cancel by DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms {
    /// <summary>
    /// Dialog to choose the applications to be diagnosed.
    /// </summary>
    public partial class ApplicationChooser : Form {
        /// <summary>
        /// Each flag mirrors the Checked state of its box. The handlers flip it on every change
        /// rather than reading Checked, so it stays correct only while it starts equal to the box
        /// and every change raises exactly one event.
        /// </summary>
        private bool _odc = false;
        private bool _olk = false;
        private bool _notes = false;
        private bool _vsto = false;
        private bool _exe = false;
        private bool _moc = false;
        private bool _lync = false;
        private bool _proxy = false;
        private bool _extensions = false;

        /// <summary>
        /// Arguments arrive in the order odc, olk, notes, vsto, moc, lync, exe, proxy, extensions,
        /// which differs from the field order above. Callers must pass them in this order.
        /// </summary>
        public ApplicationChooser(ApplicationChoose odc, ApplicationChoose olk, ApplicationChoose notes, ApplicationChoose vsto, ApplicationChoose moc, ApplicationChoose lync, ApplicationChoose exe, ApplicationChoose proxy, ApplicationChoose extensions, string hint) {
            InitializeComponent();

            // Resetting the flag to false first matches the box's initial unchecked state. Setting
            // Checked to true then raises CheckedChanged, which flips the flag. Assigning the flag
            // after that line keeps the result right; if it were assigned before, the flip would
            // leave it false while the box shows checked. Every block below uses the same order.
            checkBox_OLK.Enabled = false;
            _olk = false;
            if (olk != null && olk.toShow()) {
                checkBox_OLK.Enabled = true;
                checkBox_OLK.Checked = olk.isChecked();
                _olk = olk.isChecked();
            }

            checkBox_ODC.Enabled = false;
            _odc = false;
            if (odc != null && odc.toShow()) {
                checkBox_ODC.Enabled = true;
                checkBox_ODC.Checked = odc.isChecked();
                _odc = odc.isChecked();
            }

            checkBox_Notes.Enabled = false;
            _notes = false;
            if (notes != null && notes.toShow()) {
                checkBox_Notes.Enabled = true;
                checkBox_Notes.Checked = notes.isChecked();
                _notes = notes.isChecked();
            }

            checkBox_VSTO.Enabled = false;
            _vsto = false;
            if (vsto != null && vsto.toShow()) {
                checkBox_VSTO.Enabled = true;
                checkBox_VSTO.Checked = vsto.isChecked();
                _vsto = vsto.isChecked();
            }

            checkBox_MOC.Enabled = false;
            _moc = false;
            if (moc != null && moc.toShow()) {
                checkBox_MOC.Enabled = true;
                checkBox_MOC.Checked = moc.isChecked();
                _moc = moc.isChecked();
            }

            checkBox_LYNC.Enabled = false;
            _lync = false;
            if (lync != null && lync.toShow()) {
                checkBox_LYNC.Enabled = true;
                checkBox_LYNC.Checked = lync.isChecked();
                _lync = lync.isChecked();
            }

            checkBox_Executor.Enabled = false;
            _exe = false;
            if (exe != null && exe.toShow()) {
                checkBox_Executor.Enabled = true;
                checkBox_Executor.Checked = exe.isChecked();
                _exe = exe.isChecked();
            }

            checkBox_Proxy.Enabled = false;
            _proxy = false;
            if (proxy != null && proxy.toShow()) {
                checkBox_Proxy.Enabled = true;
                checkBox_Proxy.Checked = proxy.isChecked();
                _proxy = proxy.isChecked();
            }

            checkBox_Extensions.Enabled = false;
            _extensions = false;
            if (extensions != null && extensions.toShow()) {
                checkBox_Extensions.Enabled = true;
                checkBox_Extensions.Checked = extensions.isChecked();
                _extensions = extensions.isChecked();
            }

            // The caller's hint text is shown above the group box, replacing the designer's
            // placeholder.
            ComponentChooserHint.Text = hint;
        }

        /// <summary>
        /// This fires once per change, whether the user or the constructor made it. A disabled box
        /// cannot be changed by the user, so an application that is not shown keeps its flag false.
        /// </summary>
        private void checkBox_OLK_CheckedChanged(object sender, EventArgs e) {
            _olk = !_olk;
        }

        private void checkBox_ODC_CheckedChanged(object sender, EventArgs e) {
            _odc = !_odc;
        }

        private void checkBox_Notes_CheckedChanged(object sender, EventArgs e) {
            _notes = !_notes;
        }

        private void checkBox_VSTO_CheckedChanged(object sender, EventArgs e) {
            _vsto = !_vsto;
        }

        private void checkBox_Executor_CheckedChanged(object sender, EventArgs e) {
            _exe = !_exe;
        }

        private void checkBox_MOC_CheckedChanged(object sender, EventArgs e) {
            _moc = !_moc;
        }

        private void checkBox_LYNC_CheckedChanged(object sender, EventArgs e) {
            _lync = !_lync;
        }

        private void checkBox_Proxy_CheckedChanged(object sender, EventArgs e) {
            _proxy = !_proxy;
        }

        private void checkBox_Extensions_CheckedChanged(object sender, EventArgs e) {
            _extensions = !_extensions;
        }

        /// <summary>
        /// This returns DialogResult.Yes, not OK, so callers must test for Yes. Setting
        /// DialogResult on a form shown with ShowDialog closes it.
        /// </summary>
        private void button_ok_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Setting DialogResult to Cancel closes the dialog. The flags keep whatever state they
        /// had, so callers should check DialogResult before reading the selection.
        /// </summary>
        private void button_cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The accessors are meant to be read after the dialog closes. Each returns the last
        /// mirrored flag, which is false for any application whose box was disabled.
        /// </summary>
        internal bool isOLKSelected() {
            return _olk;
        }

        internal bool isODCSelected() {
            return _odc;
        }

        internal bool isNotesSelected() {
            return _notes;
        }

        internal bool isVSTOSelected() {
            return _vsto;
        }

        internal bool isMOCSelected() {
            return _moc;
        }

        internal bool isLYNCSelected() {
            return _lync;
        }

        internal bool isEXECUTORSelected() {
            return _exe;
        }

        internal bool isPROXYSelected() {
            return _proxy;
        }

        internal bool isExtensionsSelected() {
            return _extensions;
        }

        /// <summary>
        /// Returns the list of the selected applications.
        /// </summary>
        internal List<Defaults.APLICATION> getSelectedApplications() {
            // The order is fixed: ODC, OLK, NOTES, VSTO, MOC, LYNC, EXECUTOR, PROXY, EXTENSIONS.
            // The list is empty when nothing is selected.
            List<Defaults.APLICATION> selected = new List<Defaults.APLICATION>();
            // For example, with only _olk and _proxy true, the result is [OLK, PROXY].
            if (_odc) {
                selected.Add(Defaults.APLICATION.ODC);
            }
            if (_olk) {
                selected.Add(Defaults.APLICATION.OLK);
            }
            if (_notes) {
                selected.Add(Defaults.APLICATION.NOTES);
            }
            if (_vsto) {
                selected.Add(Defaults.APLICATION.VSTO);
            }
            if (_moc) {
                selected.Add(Defaults.APLICATION.MOC);
            }
            if (_lync) {
                selected.Add(Defaults.APLICATION.LYNC);
            }
            if (_exe) {
                selected.Add(Defaults.APLICATION.EXECUTOR);
            }
            if (_proxy) {
                selected.Add(Defaults.APLICATION.PROXY);
            }
            if (_extensions) {
                selected.Add(Defaults.APLICATION.EXTENSIONS);
            }
            return selected;
        }
    }
}
