using System;
using System.Text;
using Siemens.Diagnostics;


namespace Siemens.Platform.Services
{
	/// <summary>
	/// Values are distinct bits, so they can be combined or tested as flags.
	/// </summary>
	public enum ServiceInfoState
	{
		Ok = 1,
		Warning = 2,
		Error = 4
	}


	/// <summary>
	/// This class provides all basic features of a service info item (info/warning/error) entry.
	/// </summary>
	/// <remarks>
	/// That class provides a set of standard change-events:<br/>
	/// <see cref="Changed"/> event - item properties changed<br/>
	/// <see cref="StateChanged"/> event - item state changed<br/>
	/// </remarks>
	public class ServiceInfoItem
	{
		#region Fields

		/// <summary>
		/// One status entry; its text and state change only through ChangeTo, which raises events
		/// just on real changes.
		/// </summary>
		ServiceInfoState m_eComponentState = ServiceInfoState.Ok;
		string m_sText = "";
		string m_sAdditionalText = "";
		string m_sId = "";
		object m_LockObject = new Object();

		#endregion Fields


		#region Events

		/// <summary>
		/// event generation for the 'Changed' event - item properties changed
		/// </summary>
		public event EventHandler Changed;


		/// <summary>
		/// event generation for the 'StateChanged' event - item state changed
		/// </summary>
		public event EventHandler StateChanged;

		#endregion Eventhandling


		#region Properties

		/// <summary>
		/// state flags of sub-info packet
		/// </summary>
		public ServiceInfoState State
		{
			get { return m_eComponentState; }
		}



		/// <summary>
		/// info packet identifier
		/// </summary>
		public string Id
		{
			get { return m_sId; }
		}



		/// <summary>
		/// info packet text
		/// </summary>
		public string Text
		{
			get { return m_sText; }
		}


		/// <summary>
		/// info packet additional text info
		/// </summary>
		public string AdditionalText
		{
			get { return m_sAdditionalText; }
		}
		#endregion Properties


		/// <summary>
		/// Arguments are stored as given, so null text can remain here until the first ChangeTo.
		/// </summary>
		public ServiceInfoItem(string sId, ServiceInfoState eComponentState, string sText, string sAdditionalText)
		{
			m_sId = sId;
			m_eComponentState = eComponentState;
			m_sText = sText;
			m_sAdditionalText = sAdditionalText;
		}



		#region Public functions

		/// <summary>
		/// change item-state (info/warning/error)
		/// </summary>
		public void ChangeTo(ServiceInfoState eState, string sText, string sAdditonalText)
		{
			bool bValueChanged = false;

			// Null texts count as empty, so changing null to "" fires no event.
			if (sText == null) { sText = ""; }
			if (sAdditonalText == null) { sAdditonalText = ""; }

			if (m_sText != sText)
			{
				m_sText = sText;
				bValueChanged = true;
			}
			if (m_sAdditionalText != sAdditonalText)
			{
				m_sAdditionalText = sAdditonalText;
				bValueChanged = true;
			}
			// StateChanged fires before Changed, and only when the state really differs.
			if (m_eComponentState != eState)
			{
				m_eComponentState = eState;
				bValueChanged = true;
				OnStateChanged();
			}

			// Changed fires at most once per call, even when several values differ.
			if (bValueChanged)
			{
				OnChanged();
			}
		}


		/// <summary>
		/// change item-state (info/warning/error)
		/// </summary>
		public void ChangeTo(ServiceInfoState eState, string sText)
		{
			// Clears the additional text, which counts as a change if it was set.
			this.ChangeTo(eState, sText, "");
		}

		public void ChangeTo(ServiceInfoState eState)
		{
			// Also clears both texts, not only the state.
			this.ChangeTo(eState, "", "");
		}


		/// <summary>
		/// create a simple string-representation
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "InfoItem - Id = '" + m_sId + "' - State = " + this.State.ToString() + " - Text = '" + this.Text + "' - AdditionalInfo = '" + this.AdditionalText + "'";
		}


		/// <summary>
		/// create a text for UI
		/// </summary>
		/// <returns></returns>
		public string ToText()
		{
			// Layout is "<id:State>", then text and additional text on separate lines.
			StringBuilder sb = new StringBuilder();
			sb.Append("<");
			sb.Append(m_sId);
			sb.Append(":");
			sb.Append(m_eComponentState.ToString());
			sb.Append(">");
			sb.Append(Environment.NewLine);
			sb.Append(m_sText);
			sb.Append(Environment.NewLine);
			sb.Append(m_sAdditionalText);

			return sb.ToString();
		}
		#endregion Public functions



		#region Private functions

		/// <summary>
		/// notify subscribers about an item change
		/// </summary>
		void OnChanged()
		{
			bool bDoTrace = Siemens.Diagnostics.Trace.Active;

			// Subscriber exceptions go to the failure handler, so a failing handler never stops
			// ChangeTo.
			if (Changed != null)
			{
				try
				{
					Changed(this, new EventArgs());
				}
				catch (Exception exc)
				{
					Failure.DoException(exc);
				}
			}
		}


		/// <summary>
		/// notify subscribers about an item state change
		/// </summary>
		void OnStateChanged()
		{
			bool bDoTrace = Siemens.Diagnostics.Trace.Active;

			if (StateChanged != null)
			{
				try
				{
					StateChanged(this, new EventArgs());
				}
				catch (Exception exc)
				{
					Failure.DoException(exc);
				}
			}
		}

		/// <summary>
		/// Changes the id without raising Changed.
		/// </summary>
		public void SetId(string id)
		{
			m_sId = id;
		}

		#endregion Private functions
	}
}
