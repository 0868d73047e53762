/*
 * Mirrors the TAPI features reported by the provider's merged wrapper into HfaState commands kept
 * in the states manager, and turns invocations of those states back into wrapper check or uncheck
 * calls. When a features reply says features are available, each available feature gets a state
 * that is created or reused and then refreshed, and any state still flagged Invalid is removed
 * afterwards. When the reply says they are unavailable, every state is flagged Invalid, unchecked
 * and disabled. DoEnabledChanged and DoCheckedChanged re-read a single feature through the same
 * GetState and RefreshState path. The connected flag is set from outside through SetIsConnected
 * and Disconnect.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.States;
using Siemens.OptiClient.DeviceService.Actions;
using Siemens.OptiClient.DeviceService.Forwards;
using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.DeviceService.Medias;
using Siemens.OptiClient.DeviceService.Lines;
using Siemens.OptiClient.DeviceService.Pickups;
using System.Windows.Forms;

using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.Runtime;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Hfa.Device
{
    internal class HfaDeviceService : Siemens.OptiClient.DeviceService.DeviceService
    {
        /// <summary>
        /// Prompt texts are resolved once when the type loads and serve as captions for the input
        /// parameters that GetState attaches to new states.
        /// </summary>
        static private readonly string l_sCodelockText = Lng.GetString("HfaDeviceService", "inputboxCodelock.Text", "Bitte geben Sie die Codenummer ein:");
        static private readonly string l_sAcdLogonText = Lng.GetString("HfaDeviceService", "inputboxAcdNumber.Text", "Bitte geben Sie die ACD-Nummer ein:");
        static private readonly string l_sCosSwitchText = Lng.GetString("HfaDeviceService", "inputboxCosSwitch.Text", "Bitte geben Sie die Berechtigungsklasse ein:");
        static private readonly string l_sPickupDirectText = Lng.GetString("HfaDeviceService", "inputboxPickupDirect.Text", "Bitte geben Sie die Nebenstellennummer ein:");

        /// <summary>
        /// One shared instance, so DoCheckedChanged passes the same object to ParamRemove and
        /// ParamAdd on the AcdLogin state.
        /// </summary>
        static private CommandParam s_paramAcdLogon1 = new CommandParam("Id", l_sAcdLogonText, 1, 0, CharacterCasing.Normal, Windows.Forms.CharacterRestrictions.Digits, "*#", "", '\0');

        // attributes

        private HfaProvider m_provider = null;

        /// <summary>
        /// Typed copies of the managers given to the base constructor, kept so the HFA-specific
        /// members stay reachable without casts.
        /// </summary>
        private HfaActionsManager m_managerActions = null;
        private HfaStatesManager m_managerStates = null;
        private HfaForwardsManager m_managerForwards = null;

        // constructors

        public HfaDeviceService(HfaProvider provider, HfaStatesManager managerStates, HfaActionsManager managerActions,
            HfaForwardsManager managerForwards, HfaParkingManager managerParking) :
            base(provider, managerStates, managerActions, managerForwards, null, managerParking, null, null)
        {
            m_provider = provider;

            m_managerActions = managerActions;
            m_managerStates = managerStates;
            m_managerForwards = managerForwards;

            // Without a merged wrapper no features reply handler is attached, so states only
            // appear through DoEnabledChanged or DoCheckedChanged.
            if (m_provider.m_objMergedWrapper != null)
            {
                m_provider.m_objMergedWrapper.FeaturesReply += new CMergedWrapper.OnFeaturesReply(MergedWrapper_FeaturesReply);
            }

        }

        /// <summary>
        /// Intentionally empty, because the connected flag is raised only through SetIsConnected.
        /// </summary>
        public void Connect()
        {
            // We set the IsConnected flag from without, because we have other/better ways
            // to test if we are connected. E.g. CMergedWrapper provides the functionality.
        }

        public void Disconnect()
        {
            // We set the IsConnected flag from without, because we have other/better ways
            // to test if we are disconnected. E.g. CMergedWrapper provides the functionality.
            IsConnected = false;
        }

        /// <summary>
        /// Features reply handler; bAvail selects between rebuilding the states from the wrapper
        /// and invalidating all of them.
        /// </summary>
        private void MergedWrapper_FeaturesReply(bool bAvail)
        {
            if (bAvail)
            {
                HfaState state;
                // add the new ones
                foreach (FeatureId eTapiFeatureId in Enum.GetValues(typeof(FeatureId)))
                {
                    // Features the wrapper does not report as available are skipped, so their
                    // existing states keep whatever Invalid flag they already had.
                    if (m_provider.m_objMergedWrapper.IsFunctionAvailable(eTapiFeatureId))
                    {
                        // GetState returns null for ignored or unknown ids, and RefreshState
                        // returns early on null.
                        state = GetState(eTapiFeatureId);
                        RefreshState(state, eTapiFeatureId);
                    }
                }

                // remove the unavailable
                bool bAgain = true;
                // Removing during the foreach would invalidate the enumerator, so each pass
                // removes at most one state and restarts. With two invalid states, pass one
                // removes the first, pass two removes the second, and pass three finds none and
                // ends the loop.
                while (bAgain)
                {
                    bAgain = false;
                    HfaState stateCheck;
                    foreach (Command cmd in StatesManager.Items)
                    {
                        stateCheck = (HfaState)cmd;
                        if (stateCheck.Invalid)
                        {
                            // a little bit dirty....to modify the Items sets the enumerator invalid.
                            // so I dont do it within the foreach.
                            bAgain = true;
                            StatesManager.Remove(stateCheck);
                            break;
                        }
                    }
                }
            }
            else
            {
                // set all to def
                HfaState state;
                // States are kept rather than removed here. Because they are flagged Invalid, the
                // next available reply removes any of them that the wrapper does not report as
                // available again.
                foreach (HfaState stateInvalid in StatesManager.Items)
                {
                    state = (HfaState)stateInvalid;

                    state.Invalid = true;
                    state.SetCheckedTo(false);
                    state.SetEnabledTo(false);
                }
            }
        }

        /// <summary>
        /// Maps a feature id to a fixed state name, then returns the existing state of that name or
        /// creates, hooks and registers a new one. Returns null when no name applies.
        /// </summary>
        private HfaState GetState(FeatureId eTapiFeatureId)
        {
            string sName = null;
            HfaState state;
            switch (eTapiFeatureId)
            {
                case FeatureId.DontDisturb:
                    sName = "DoNotDisturb";
                    break;
                case FeatureId.Codelock:
                    sName = "CodeLock";
                    break;
                case FeatureId.HuntingGroup:
                    sName = "HuntingGroup";
                    break;
                case FeatureId.Silence:
                    sName = "Silence";
                    break;
                case FeatureId.NightMode:
                    sName = "NightMode";
                    break;
                case FeatureId.CosSwitch:
                    sName = "CosSwitch";
                    break;
                case FeatureId.HideCallNumber:
                    sName = "HideCallNumber";
                    break;
                case FeatureId.CallWithoutNumber:
                    sName = "CallWithoutNumber";
                    break;
                case FeatureId.AcdNotAvail:
                    sName = "AcdNotAvail";
                    break;
                case FeatureId.AcdInWork:
                    sName = "AcdInWork";
                    break;
                case FeatureId.AcdLogin:
                    sName = "AcdLogin";
                    break;
                case FeatureId.SecondCallWaiting:
                    sName = "SecondCallWaiting";
                    break;
                case FeatureId.AcdNightService:
                    sName = "AcdNightService";
                    break;
                case FeatureId.AlertingWithoutTone:
                    sName = "AlertingWithoutTone";
                    break;
                case FeatureId.PickupDirect:
                    sName = "PickupDirect";
                    break;
                // These four ids deliberately produce no state, so callers get null.
                case FeatureId.FirstSecondCallChange:
                case FeatureId.BlockRemoteActiveCallEstablish:
                case FeatureId.OnHookLocalPhone:
                case FeatureId.OnHookRemotePhone:
                    // currently ignored
                    break;
                default:
                    // An unrecognized id is reported as a development request and then also yields
                    // null.
                    Failure.DoDevelopmentRequest("Unknown Feature-Id from TAPI: " + eTapiFeatureId.ToString(), eTapiFeatureId.ToString());
                    break;
            }

            if (sName == null)
            {
                return null;
            }

            // The lookup by name makes repeated calls reuse one state object, so State_Invoked is
            // attached only once per state.
            state = StatesManager[sName] as HfaState;

            if (state == null)
            {
                CommandParam paramState;
                // The empty default leaves states without input at Params.Length 0, so
                // State_Invoked sends an empty string for them.
                CommandParam[] arrParam = new CommandParam[0];
                // AcdLogin, Codelock, CosSwitch and PickupDirect each get a digit-restricted
                // prompt parameter. The AcdLogin one is a new instance, separate from
                // s_paramAcdLogon1.
                switch (eTapiFeatureId)
                {
                    case FeatureId.AcdLogin:
                        paramState = new CommandParam("Id", l_sAcdLogonText, 1, 0, CharacterCasing.Normal, Windows.Forms.CharacterRestrictions.Digits,
                            "*#", "", '\0');
                        arrParam = new CommandParam[] { paramState };
                        break;
                    case FeatureId.Codelock:
                        paramState = new CommandParam("Id", l_sCodelockText, 5, 5, CharacterCasing.Normal, Windows.Forms.CharacterRestrictions.Digits,
                            "*#", "", '\0');
                        arrParam = new CommandParam[] { paramState };
                        break;
                    case FeatureId.CosSwitch:
                        paramState = new CommandParam("Id", l_sCosSwitchText, 1, 12, CharacterCasing.Normal, Windows.Forms.CharacterRestrictions.Digits,
                            "*#", "", '\0');
                        arrParam = new CommandParam[] { paramState };
                        break;
                    case FeatureId.PickupDirect:
                        paramState = new CommandParam("Id", l_sPickupDirectText, 1, 12, CharacterCasing.Normal, Windows.Forms.CharacterRestrictions.Digits,
                            "*#", "", '\0');
                        arrParam = new CommandParam[] { paramState };
                        break;
                }
                
                state = new HfaState(sName, eTapiFeatureId, arrParam);

                // Hooked only here at creation, so each state raises one State_Invoked per
                // invocation.
                state.Invoked += new Command.InvokedEventHandler(State_Invoked);

                StatesManager.Add(state);
            }

            return state;
        }

        /// <summary>
        /// Copies the wrapper's status onto a state and clears its Invalid flag. A disabled feature
        /// is forced unchecked whatever the wrapper reports as checked. An enabled feature mirrors
        /// the wrapper's checked value.
        /// </summary>
        private void RefreshState(HfaState stateRefresh, FeatureId eTapiFeatureId)
        {
            if (stateRefresh == null)
            {
                return;
            }

            // Clearing Invalid here is what saves the state from the removal loop in
            // MergedWrapper_FeaturesReply.
            stateRefresh.Invalid = false;
            if (m_provider.m_objMergedWrapper.IsFunctionEnabled(eTapiFeatureId))
            {
                stateRefresh.SetEnabledTo(true);
                if (m_provider.m_objMergedWrapper.IsFunctionChecked(eTapiFeatureId))
                {
                    stateRefresh.SetCheckedTo(true);
                }
                else
                {
                    stateRefresh.SetCheckedTo(false);
                }
            }
            else
            {
                stateRefresh.SetCheckedTo(false);
                stateRefresh.SetEnabledTo(false);
            }
        }

        /// <summary>
        /// Re-reads the whole status from the wrapper, creating the state if needed, rather than
        /// applying a single changed value.
        /// </summary>
        internal void DoEnabledChanged(FeatureId eFeatureId, bool bEnabled)
        {
            HfaState state = GetState(eFeatureId);
            if (state == null)
            {
                return;
            }

            RefreshState(state, eFeatureId);
        }

        /// <summary>
        /// Refreshes the state first, so the AcdLogin branch below sees the updated Checked value.
        /// </summary>
        internal void DoCheckedChanged(FeatureId eFeatureId, bool bChecked)
        {
            HfaState state = GetState(eFeatureId);
            if (state == null)
            {
                return;
            }

            RefreshState(state, eFeatureId);

            // While the AcdLogin state is checked, the shared ID parameter is removed. Once it is
            // unchecked, the parameter is added back.
            if (state.TapiFeatureId == FeatureId.AcdLogin)
            {
                if (state.Checked)
                {
                    state.ParamRemove(s_paramAcdLogon1);
                }
                else
                {
                    state.ParamAdd(s_paramAcdLogon1);
                }
            }
        }

        /// <summary>
        /// Toggles the feature based on the wrapper's current checked status, not the state's own
        /// Checked value. The first parameter's value, or an empty string, is passed along as the
        /// argument.
        /// </summary>
        private void State_Invoked(object sender, InvokedEventArgs e)
        {
            HfaState state = (HfaState)sender;
            // Only a null sender reaches this return. A sender of any other type already fails at
            // the cast above.
            if (state == null)
            {
                return;
            }

            string sPara = "";
            if (state.Params.Length > 0)
            {
                sPara = state.Params[0].Value;
            }

            if (m_provider.m_objMergedWrapper.IsFunctionChecked(state.TapiFeatureId))
            {
                m_provider.m_objMergedWrapper.FunctionUncheck(state.TapiFeatureId, sPara);
            }
            else
            {
                m_provider.m_objMergedWrapper.FunctionCheck(state.TapiFeatureId, sPara);
            }
        }

        internal HfaActionsManager ActionsManager
        {
            get { return m_managerActions; }
        }

        internal HfaStatesManager StatesManager
        {
            get { return m_managerStates; }
        }

        internal HfaForwardsManager ForwardsManager
        {
            get { return m_managerForwards; }
        }

        /// <summary>
        /// Forwards the user and ACD ids to the base device service unchanged.
        /// </summary>
        internal void SetIds(string sUserId, string sAcdId)
        {
            base.SetIds(sUserId, sAcdId);
        }

        /// <summary>
        /// Sets the base connected flag. Connect leaves this flag to callers of this method.
        /// </summary>
        internal void SetIsConnected(bool bIsConnected)
        {
            base.IsConnected = bIsConnected;
        }

        /// <summary>
        /// Writes a trace line under a fixed category.
        /// </summary>
        void TW(string sMsg)
        {
            Trace.WriteLine(sMsg, "HPPDS");
        }
    }
}
