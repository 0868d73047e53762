/*
 * Creates one wrapper object from the TapiWrapper library for the given system family, subscribes
 * this class's Wrapper_* handlers to its events and keeps it in m_wrapperMain. Connect then hands
 * over to Start and returns its result. Free runs the reverse path: it clears m_wrapperMain,
 * unsubscribes and drops the family field, stops the object and sets the state back to NotStarted.
 * Wire keeps its add and remove lists in step, so the same eighteen handlers are attached and
 * later detached.
 */
namespace Siemens.OptiClient.Hfa
{
	using System;
	using Elmerio.OptiClient.HiPath.TapiWrapper;
	using Siemens.Diagnostics;
	using PbxTypes = Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection.PbxTypes;

	/// <summary>
	/// The object of the TapiWrapper.DLL: created for the system family, its callbacks wired to
	/// the Wrapper_* methods, freed again.
	/// </summary>
	public partial class CMergedTapiWrapper
	{
		/// <summary>
		/// Creates the wrapper object of the system family and starts it; a running one is freed
		/// first. InService follows through the callback.
		/// </summary>
		public bool Connect(PbxTypes ePbxType)
		{
			// A second Connect replaces the current object; Free unsubscribes and stops the old
			// one first, so its events no longer reach the handlers.
			if (m_wrapperMain != null)
			{
				Free();
			}
			// The stop flag and own state are reset before any object exists; each failure path
			// below puts m_eMyState back to Stopped.
			m_bStoppMe = false;
			m_eMyState = MyStates.Starting;

			Wrapper wrapper;
			try
			{
				// Hipath4000 gets its own class, while Hipath3000, OpenScape_Office and
				// HIPATH_5000_SIP_V5 share the Hp3000 class. Any other value ends in
				// PbxTypeNotSpecified and false, with no object made.
				switch (ePbxType)
				{
					case PbxTypes.Hipath4000:
						m_wrapperHp4000 = new WrapperHp4000Class();
						wrapper = m_wrapperHp4000;
						break;
					case PbxTypes.Hipath3000:
					case PbxTypes.OpenScape_Office:
					case PbxTypes.HIPATH_5000_SIP_V5:
						m_wrapperHp3000 = new WrapperHp3000Class();
						wrapper = m_wrapperHp3000;
						break;
					default:
						m_eMyState = MyStates.Stopped;
						SetState(States.PbxTypeNotSpecified, "", "");
						return false;
				}
			}
			catch (Exception ex)
			{
				// A throwing constructor is reported, and the state becomes NoObjectFromDll
				// instead of the exception leaving Connect.
				Failure.DoException(ex);
				m_eMyState = MyStates.Stopped;
				SetState(States.NoObjectFromDll, l_sErrorNoObjectFromDllText, l_sErrorNoObjectFromDllSolution);
				return false;
			}

			if (Trace.Active)
				TW("Connect - wrapper object created for " + ePbxType.ToString());
			// Handlers are attached before the object is stored and started, so events raised
			// during Start already find them.
			Wire(wrapper, true);
			m_wrapperMain = wrapper;
			return Start();
		}

		/// <summary>
		/// Stops and releases the wrapper object; its callbacks are unwired first, so none comes
		/// in afterwards.
		/// </summary>
		private void Free()
		{
			// m_wrapperMain is cleared before Stop, so code that checks it sees no object while
			// the old one shuts down.
			IWrapper wrapperMain = m_wrapperMain;
			m_wrapperMain = null;
			// Both family fields are checked because Connect sets only one of them. Unwiring comes
			// before Stop, so events raised during Stop no longer reach the handlers.
			if (m_wrapperHp3000 != null)
			{
				Wire(m_wrapperHp3000, false);
				m_wrapperHp3000 = null;
			}
			if (m_wrapperHp4000 != null)
			{
				Wire(m_wrapperHp4000, false);
				m_wrapperHp4000 = null;
			}
			if (wrapperMain != null)
			{
				try
				{
					// An exception from Stop is reported and swallowed, so the state below is
					// still reset.
					wrapperMain.Stop();
				}
				catch (Exception ex)
				{
					Failure.DoException(ex);
				}
			}
			if (Trace.Active)
				TW("Free - wrapper object released");
			SetState(States.NotStarted, l_sNotStartedText, "");
		}

		private void Wire(Wrapper wrapper, bool bAdd)
		{
			if (bAdd)
			{
				wrapper.CallCreated += Wrapper_CallCreated;
				wrapper.CallStateChanged += Wrapper_CallStateChanged;
				wrapper.CallTextChanged += Wrapper_CallTextChanged;
				wrapper.CallDeleted += Wrapper_CallDeleted;
				wrapper.CallOrigin += Wrapper_CallOrigin;
				wrapper.CallDevspecific += Wrapper_CallDevspecific;
				wrapper.CheckedChanged += Wrapper_CheckedChanged;
				wrapper.EnabledChanged += Wrapper_EnabledChanged;
				wrapper.FeaturesReply += Wrapper_FeaturesReply;
				wrapper.AnrufuebernahmeGruppe += Wrapper_AnrufuebernahmeGruppe;
				wrapper.DebugText += Wrapper_DebugText;
				wrapper.InService += Wrapper_InService;
				wrapper.LineClosed += Wrapper_LineClosed;
				wrapper.ParkPositions += Wrapper_ParkPositions;
				wrapper.ErgebnisVonParken += Wrapper_ErgebnisVonParken;
				wrapper.ErgebnisVonEntparken += Wrapper_ErgebnisVonEntparken;
				wrapper.Anrufumleitung += Wrapper_Anrufumleitung;
				wrapper.MsgWaiting += Wrapper_MsgWaiting;
			}
			else
			{
				wrapper.CallCreated -= Wrapper_CallCreated;
				wrapper.CallStateChanged -= Wrapper_CallStateChanged;
				wrapper.CallTextChanged -= Wrapper_CallTextChanged;
				wrapper.CallDeleted -= Wrapper_CallDeleted;
				wrapper.CallOrigin -= Wrapper_CallOrigin;
				wrapper.CallDevspecific -= Wrapper_CallDevspecific;
				wrapper.CheckedChanged -= Wrapper_CheckedChanged;
				wrapper.EnabledChanged -= Wrapper_EnabledChanged;
				wrapper.FeaturesReply -= Wrapper_FeaturesReply;
				wrapper.AnrufuebernahmeGruppe -= Wrapper_AnrufuebernahmeGruppe;
				wrapper.DebugText -= Wrapper_DebugText;
				wrapper.InService -= Wrapper_InService;
				wrapper.LineClosed -= Wrapper_LineClosed;
				wrapper.ParkPositions -= Wrapper_ParkPositions;
				wrapper.ErgebnisVonParken -= Wrapper_ErgebnisVonParken;
				wrapper.ErgebnisVonEntparken -= Wrapper_ErgebnisVonEntparken;
				wrapper.Anrufumleitung -= Wrapper_Anrufumleitung;
				wrapper.MsgWaiting -= Wrapper_MsgWaiting;
			}
		}
	}
}
