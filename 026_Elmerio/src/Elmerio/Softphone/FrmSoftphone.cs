/*
 * Hosts the softphone process. Program.Main sets up visual styles, tracing and the language id,
 * then runs a FrmSoftphone message loop. The form's constructor logs the installed version, reads
 * the VDIDebugForm registry flag and creates the Softphone provider, starting it only when the
 * flag is on. SetVisibleCore keeps the window hidden unless that flag is set. Closing the form
 * uninitializes the SIP service provider held by Softphone.Instance and then ends the process.
 */
using System;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.Communication;
using Siemens.Runtime;
using Application = System.Windows.Forms.Application;

namespace Elmerio.Softphone
{
	/// <summary>
	/// Summary description for FrmSoftphone.
	/// </summary>
	public class FrmSoftphone : System.Windows.Forms.Form
	{
#region MemberVariables
		readonly Softphone m_softphone = null;
		readonly bool m_bShowDebugForm;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion MemberVariables

		#region Con-/destructor
		public FrmSoftphone()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            LogSoftphoneVersion();
            // Only a stored value of exactly 1 turns on the debug form; any other value leaves it
            // off.
            m_bShowDebugForm = Registry.ReadInt32(Registry.RegistryRoots.LocalMachine,
                       @"Software\Siemens\openScape", "VDIDebugForm", 0,
                       false) == 1;

            m_softphone = new Softphone();
            if (m_bShowDebugForm)
            {
                // Start, inherited from Provider, is called only in debug mode. The Softphone
                // constructor has already started its remote control service either way.
                m_softphone.Start();
            }
        }
		#endregion Con-/destructor


        /// <summary>
        /// Application.Run shows the main form through this method, so while the flag is off the
        /// form stays invisible but its message loop keeps running.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value && m_bShowDebugForm);
        }

        /// <summary>
        /// Uninitializes the provider only if it has left the Uninitialized state.
        /// Environment.Exit(0) then ends the whole process, not just the message loop.
        /// </summary>
        private void FrmSoftphone_FormClosed(object sender, FormClosedEventArgs e)
        {
            Hide();
            if (Softphone.Instance.SipServiceProvider.State != ServiceProviderState.Uninitialized)
            {
                Softphone.Instance.SipServiceProvider.UnInitialize();
            }
            System.Environment.Exit(0);
        }

        private void LogSoftphoneVersion()
        {
            // "unavailable" is logged when no version value is found.
            string version = Registry.Read(Registry.RegistryRoots.LocalMachine, @"SOFTWARE\Siemens\Softphone", @"VersionNumber", "unavailable", false);
            Siemens.Diagnostics.Trace.WriteLine("Softphone VDI version: " + version, "SPVDI");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 190);
            this.Name = "FrmSoftphone";
            this.Text = "Elmerio.Softphone";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSoftphone_FormClosed);
            this.ResumeLayout(false);
        }
        #endregion

        #region Methods

        #endregion Methods

        #region Events

        #endregion Events
    }

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Siemens.Diagnostics.Trace.Init("SP");
            // The Softphone constructor sets this same language id again.
            Lng.LngId = Lng.GetLNGIdFromOS();

            // Blocks for the life of the message loop; in practice the process ends in
            // FrmSoftphone_FormClosed through Environment.Exit.
            Application.Run(new FrmSoftphone());
        }
    }
}
