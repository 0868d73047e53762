
/*
 * Holds the list of button entries for a features bar, exposed for serialization as
 * application-specific settings.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Device.Params
{
	/// <summary>
	/// Summary description for FeaturesBarcontrolParams.
	/// </summary>
	public class FeaturesBarcontrolParams {

        [Serialize(StorageRelevancy.ApplicationSpecific)]
        public List<string> Buttons {
            get { 
                return m_listButtons;
            }
        }

        private List<string> m_listButtons = new List<string>();

        public FeaturesBarcontrolParams() {}
    }
}
