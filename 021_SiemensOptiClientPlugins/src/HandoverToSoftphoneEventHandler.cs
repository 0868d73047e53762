/*
 * Signature for handover events; IViewManager.ShowHandoverToaster uses it.
 */
namespace Siemens.OptiClient.Plugins
{
    public delegate void HandoverToSoftphoneEventHandler(object sender, HandoverToSoftphoneEventArgs e);
}
