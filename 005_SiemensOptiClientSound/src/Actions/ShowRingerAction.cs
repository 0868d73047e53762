/*
 * Action that, when run, looks up the parameter service through the plugin context and opens the
 * option dialog on the ringer option control, owned by the main window. If no service is found, it
 * only writes a trace line.
 */
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneProviderUtils.Options;
using Siemens.Windows.Forms;
using Siemens.PluginModel;

namespace Siemens.OptiClient.Sound.Actions
{
    public class ShowRingerAction : IAction
    {
        private IPluginContext _context;

        public ShowRingerAction(Siemens.PluginModel.IPluginContext context)
        {
            _context = context;
        }

        public void Run()
        {
            IParameterService ps = (IParameterService)_context.ServiceManager.GetService(typeof( IParameterService ));
            // A null result from GetService passes through the cast unchanged, so this check is
            // what catches a missing service.
            if ( ps != null )
            {
                ps.ShowOptionDialog(true, WindowManager.MainForm, typeof(RingerOptionControl),true);
            }
            else
            {
                if(Siemens.Diagnostics.Trace.Active)
                    Siemens.Diagnostics.Trace.WriteLine("Unable to show the configuration dialog because the IParameterService isn't available.","SOSOU");
            }
        }
    }
}
