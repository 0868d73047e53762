/*
 * Declares the handler signature that every workgroup added, changed and removed event in this
 * service uses.
 */
namespace Siemens.OptiClient.WorkgroupService
{
	public delegate void WorkgroupEventHandler(object sender, WorkgroupEventArgs e);
}
