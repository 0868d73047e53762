/*
 * Collects validation error messages and exposes a Cancel flag.
 */
namespace Siemens.OptiClient.Plugins
{
	public interface IValidateInformation
	{
		bool Cancel{ get;}
		void AddErrorMessage( string sErrorMessage );
		string[] GetErrorMessages();
	}
}
