using Siemens.OptiClient.Options;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Param
{
	/// <summary>
	/// The client's own settings, kept in the settings file beside the plug-ins' parameters.
	/// </summary>
	public class Client : Parameter
	{
		private Exchange m_exchange = new Exchange();
		private Update m_update = new Update();
		private OptionSwitch m_eSwitch = OptionSwitch.HIPATH;

		/// <summary>
		/// The Exchange connection settings.
		/// </summary>
		[Serialize(StorageRelevancy.MustPersist)]
		public Exchange ExchangeConfig
		{
			get { return m_exchange; }
			set { m_exchange = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public Update Update
		{
			get { return m_update; }
			set { m_update = value; }
		}

		/// <summary>
		/// The kind of switch the client is connected to; the option pages show what it supports.
		/// </summary>
		[Serialize(StorageRelevancy.MustPersist)]
		public OptionSwitch Switch
		{
			get { return m_eSwitch; }
			set { m_eSwitch = value; }
		}

		public override OptionControl[] CreateOptionControls()
		{
			return new OptionControl[] { new ExchangeConnectionOptionControl(m_exchange) };
		}
	}
}
