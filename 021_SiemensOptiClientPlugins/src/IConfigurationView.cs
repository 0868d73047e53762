/*
 * Contract for a configuration page: validate into an error collector, then apply or reject the
 * changes.
 */
namespace Siemens.OptiClient.Plugins
{
	public interface IConfigurationView
	{
		void ValidateChanges( IValidateInformation validateInformation );
		void ApplyChanges();
		void RejectChanges();
		int HelpContextId{ get;set; }
		bool Runtime{ get;set; }
    }
}
