/*
 * A disposable dialog contract. Its Show overloads may also take an option control, given as a
 * Type or a type name.
 */
using System;
using System.Windows.Forms;


namespace Siemens.OptiClient.Plugins
{	
	public interface IConfigurationDialog : IDisposable	
	{
		DialogResult Show( bool bRuntime, IWin32Window owner );
		DialogResult Show( bool bRuntime, IWin32Window owner, Type typeOptionControl );
		DialogResult Show( bool bRuntime, IWin32Window owner, string stypeName );
	}
}
