using System.Windows.Forms;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Ldap.Param
{
	/// <summary>
	/// Holds configparameters for the ldap tapi-service-provider.
	/// </summary>
	public class LdapParameters : Parameter
	{
    /// <summary>
    /// Created once and exposed without a setter; the option control edits this same list, so its
    /// changes are what gets serialized.
    /// </summary>
    private List<Directory> m_listServer = new List<Directory>();

		/// <summary>
		/// 
		/// provides a collection of all directory-connections defined
		/// 
		/// </summary>
    [Serialize(StorageRelevancy.UserSettings | StorageRelevancy.ProfileSettings, "siemens.opticlient.directories.directoriescontrols/server")]
    public List<Directory> Directories
    { 
      get { return this.m_listServer; }    
    } // Directories
    
    /// <summary>
		/// 
		/// enables creation of configuration dialogs inside of OptiClient Configuration Dialog
		/// 
		/// </summary>
    public override OptionControl[] CreateOptionControls() {
      // The control gets this instance, not a copy, and edits Directories directly.
      return new OptionControl[] { new Options.DirectoriesOptionControl(this) };
    }
	} // LdapParameters
}
