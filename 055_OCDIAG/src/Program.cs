/*
 * Starts the diagnosis application as a single instance per named mutex and makes sure a
 * configuration can be loaded before MainForm runs with the command-line arguments. A second
 * instance, a mutex failure or a missing configuration ends Main before any window opens. Holding
 * Shift at startup offers to create a default configuration first.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using OCDIAG.Utils;

using OCDIAG.Data;

using OCDIAG.Forms;
using OCDIAG.Provider;

using Siemens.Diagnostics.Logging;


namespace OCDIAG
{
    static class Program
    {

        static Mutex mtex = null;
        static ILogger log = LoggerFactory.GetCurrentClassLogger();

        [STAThread]
        static void Main(string[] args)
        {
            bool firstInstance;
            const string mextexName = "{D775F33F-63BD-4d9e-8B0C-FE86AEE4695A}";
            try
            {
                firstInstance = false;
                // initiallyOwned is true, so a new mutex is held by this thread. If another
                // process already created it, firstInstance is false and this instance exits
                // silently.
                mtex = new Mutex(true, mextexName, out firstInstance);
                if (!firstInstance)
                    return;
                // A zero timeout never blocks. The owner can acquire the mutex again, so this
                // normally succeeds.
                if(mtex.WaitOne(0)==false)
                    return;
            }
            catch
            {
                return;
            }
          
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            log.Info("CurrentDirectory : " + Environment.CurrentDirectory);

            try
            {
                IConfiguration config = ConfigurationFactory.getConfiguration();
                if (config == null)
                {
                    //check if shift key pressed
                    if (Form.ModifierKeys == Keys.Shift)
                    {
                        // Reached only when Shift alone is held. Shift with Ctrl or Alt takes the
                        // plain error path.
                        DialogResult result = MessageBox.Show("\nThere is no configuration file available for OpenScapeClientDiagnosis!\n" +
                            "Do you want to create a default configuration file?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                        if (result == DialogResult.Yes)
                        {
                            ConfigurationFactory.createDefaultConfig();
                            config = ConfigurationFactory.getConfiguration();
                            if (config == null)
                            {
                                MessageBox.Show("\nThere is no configuration file available for OpenScapeClientDiagnosis!\n",
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        else
                            return;
                    }
                    else
                    {
                        MessageBox.Show("\nThere is no configuration file available for OpenScapeClientDiagnosis!\n",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
                return;
            }
            // The message loop keeps Main, and so the mutex, alive until the form closes.
            Application.Run(new MainForm(args));
        }

    }
}
