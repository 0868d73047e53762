/*
 * Groups the settings for the idle, ringing and connected states. Each group is created once when
 * the Display is built and exposed through a get-only property, so callers change the groups in
 * place and the references stay fixed.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Stimulus.Param
{
  public class Display
  {
    #region Construction
    public Display()
    {
      // nothing to do
    }
    #endregion
    #region Properties
    [Serialize(StorageRelevancy.Application)]
    public Disconnected Disconnected
    {
      get {
        return m_disconnected;
      }
    }
		[Serialize(StorageRelevancy.Application)]
		public Ringing Ringing
		{
			get {
				return m_ringing;
			}
		}
		[Serialize(StorageRelevancy.Application)]
		public Connected Connected
		{
			get {
				return m_connected;
			}
		}
    #endregion
    #region Member Variables
    private Disconnected	m_disconnected	= new Disconnected();
		private Ringing				m_ringing				= new Ringing();
    private Connected			m_connected			= new Connected();
    #endregion
  }
}
