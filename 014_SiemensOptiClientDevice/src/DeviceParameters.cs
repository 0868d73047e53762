using Siemens.OptiClient.Device.Lines;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Device
{
    /// <summary>
    /// Settings of the device controls: the buttons pinned to the forward, features and lines
    /// bars and what the lines box shows. The lines page is their option page.
    /// </summary>
    public class DeviceParameters : Parameter
    {
        private ForwardsBarcontrolParams m_paramForwardsBarcontrol = new ForwardsBarcontrolParams();
        private FeaturesBarcontrolParams m_paramFeaturesBarcontrol = new FeaturesBarcontrolParams();
        private LinesBarcontrolParams m_paramLinesBarcontrol = new LinesBarcontrolParams();
        private LinesBoxcontrolParams m_paramLinesBoxcontrol = new LinesBoxcontrolParams();

        [Serialize(StorageRelevancy.User)]
        public ForwardsBarcontrolParams ForwardsBarcontrol
        {
            get { return m_paramForwardsBarcontrol; }
        }

        [Serialize(StorageRelevancy.User)]
        public FeaturesBarcontrolParams FeaturesBarcontrol
        {
            get { return m_paramFeaturesBarcontrol; }
        }

        [Serialize(StorageRelevancy.User)]
        public LinesBarcontrolParams LinesBarcontrol
        {
            get { return m_paramLinesBarcontrol; }
        }

        [Serialize(StorageRelevancy.User)]
        public LinesBoxcontrolParams LinesBoxcontrol
        {
            get { return m_paramLinesBoxcontrol; }
        }

        public override OptionControl[] CreateOptionControls()
        {
            return new OptionControl[] { new LinesOptionControl(this) };
        }
    }
}
