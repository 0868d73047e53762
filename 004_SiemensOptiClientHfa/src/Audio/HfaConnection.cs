/*
 * Wraps one call tracked by the MergedTapiWrapper as an AudioConnection, keyed by its TAPI id and,
 * while conferenced, also by ConferenceId. UpdateCallState reads the call's function bitmask from
 * the wrapper, adds or removes HfaCommand objects so the command set matches it, and maps the TAPI
 * call state onto State, AudioState and DefaultCommand. Invoked commands come back through
 * Command_Invoked, which turns each command id into a SetFunctions or SendDtmf call on either the
 * conference id or the call's own id. Outside callers change ConferenceId and the TAPI states
 * through internal members, and UpdateCallState must run afterwards for commands and states to
 * follow.
 */
using System;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Hfa;
using Siemens.OptiClient.Hfa.Connection;
using Siemens.OptiClient.PhoneProviderUtils;
using Elmerio.OptiClient.HiPath.TapiWrapper;
using Runtime = Siemens.Runtime;

namespace Siemens.OptiClient.Hfa.Audio
{
  public class HfaConnection : AudioConnection, IDisposable
  {
    /// <summary>
    /// Wrapper call id; it is queried in UpdateCallState and used as the fallback target for every
    /// command.
    /// </summary>
    private int m_iTapiId;
    /// <summary>
    /// Read only by the Clear command, which sends nothing while this is true.
    /// </summary>
    private bool m_bCallDeletedFromTapi;
    /// <summary>
    /// Drives UpdateCallState only while ConferenceId is 0; an outgoing call starts with the enum's
    /// default value because the constructor assigns nothing for that origin.
    /// </summary>
    private CallStates m_eTapiCallState;
    private TapiOrigin m_eTapiOrigin;
    /// <summary>
    /// Replaces m_eTapiCallState as the input to UpdateCallState whenever ConferenceId is nonzero.
    /// </summary>
    private CallStates m_eTapiConferenceCallState = CallStates.Disconnected;
    private HfaConnectionService m_service;

    /// <summary>
    /// The connection start time is the current time in UTC; m_service is assigned before
    /// UpdateCallState runs, which needs it to reach the wrapper.
    /// </summary>
    public HfaConnection(HfaConnectionService service, int iTapiId, TapiOrigin eTapiOrigin, Modes efMode, string sLineId, string sLineText)
      : base(DateTime.Now.ToUniversalTime(), efMode, sLineId, sLineText)
    {
      this.m_iTapiId = iTapiId;
      this.m_eTapiOrigin = eTapiOrigin;
      this.m_service = service;
      switch (this.m_eTapiOrigin)
      {
        case TapiOrigin.Outgoing:
          this.Direction = "O";
          break;
        case TapiOrigin.InternalIncoming:
        case TapiOrigin.ExternalIncoming:
        case TapiOrigin.UndefinedIncoming:
          this.m_eTapiCallState = CallStates.Offered;
          break;
        case TapiOrigin.Unknown:
        case TapiOrigin.Unavailable:
          this.m_eTapiCallState = CallStates.Disconnected;
          break;
        case TapiOrigin.Conferenced:
          this.m_eTapiCallState = CallStates.Disconnected;
          break;
        // Any unlisted origin is traced and then handled like Unknown.
        default:
          if (Trace.Active)
            T.W("HfaConnection Constructor - TapiOrigin = " + this.m_eTapiOrigin.ToString() + " - unknown chose default case!!");
          this.m_eTapiCallState = CallStates.Disconnected;
          break;
      }
      // Sets Direction again, so every origin other than Outgoing ends up as "I", including
      // Unknown, Unavailable and Conferenced.
      this.UpdateCallDirection();
      this.UpdateCallState();
    }

    #region IDisposable Member

    public void Dispose()
    {
    }

    #endregion

    internal void UpdateCallState()
    {
      // GetFunctions returns an int bitmask, which is cast to the flags enum.
      TapiCallFunctions tapiCallFunctions1 = (TapiCallFunctions) this.m_service.HfaProvider.MergedTapiWrapper.GetFunctions(this.m_iTapiId);
      // In a conference the two masks are ORed, so a function offered by either id shows up; for
      // example, Hold on the call plus ConferenceLeave on the conference yields both commands.
      if (this.ConferenceId != 0)
        tapiCallFunctions1 = (TapiCallFunctions) ((int) tapiCallFunctions1 | this.m_service.HfaProvider.MergedTapiWrapper.GetFunctions(this.ConferenceId));
      // Commands are looked up by the enum value's name, so each CommandManager key must equal a
      // TapiCallFunctions name.
      foreach (TapiCallFunctions tapiCallFunctions2 in Enum.GetValues(typeof (TapiCallFunctions)))
      {
        HfaCommand key = this.CommandManager[tapiCallFunctions2.ToString()] as HfaCommand;
        // A value counts as offered only when all of its bits are set in the combined mask.
        if ((tapiCallFunctions1 & tapiCallFunctions2) == tapiCallFunctions2)
        {
          // An existing command is left alone, so Command_Invoked is subscribed once per added
          // command and not again on later refreshes.
          if (key == null)
          {
            HfaCommand hfaCommand = this.m_service.GetHfaCommand(tapiCallFunctions2);
            // TransferTo is not added while the connection is in a conference, even if the mask
            // offers it.
            if (this.ConferenceId == 0 || tapiCallFunctions2 != TapiCallFunctions.TransferTo)
            {
              // The service may return no command for a function; that function then gets no
              // entry.
              if (hfaCommand != null)
              {
                hfaCommand.Invoked += new Command.InvokedEventHandler(this.Command_Invoked);
                hfaCommand.Enabled = true;
                this.AddCommand((ConnectionCommand) hfaCommand);
              }
            }
          }
        }
        else if (key != null)
        {
          // The handler is unsubscribed before removal so a removed command can no longer reach
          // the wrapper.
          key.Invoked -= new Command.InvokedEventHandler(this.Command_Invoked);
          this.RemoveCommand((ConnectionCommand) key);
        }
      }
      // For example, with ConferenceId 5, a conference state of Connected and a call state of
      // OnHold, the result is TerminalConnected, Conserved and the Toggle default.
      switch (this.ConferenceId != 0 ? this.m_eTapiConferenceCallState : this.m_eTapiCallState)
      {
        case CallStates.Idle:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Releasing;
          this.AudioDisconnectReason = AudioDisconnectReasons.LocalReject;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.Disconnected:
        case CallStates.Queued:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.TerminalConnected;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.Ringing:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Initiating;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.Offered:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Announcing;
          // Is null if Accept was not offered in the mask and therefore not added above.
          this.DefaultCommand = this.CommandManager["Accept"];
          break;
        case CallStates.Connected:
          this.State = ConnectionState.TerminalConnected;
          this.AudioState = AudioConnectionState.Conserved;
          // Is likewise null when Toggle is not currently offered.
          this.DefaultCommand = this.CommandManager["Toggle"];
          break;
        case CallStates.OnHold:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Releasing;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.Transferred:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Unknown;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.BusyQueued:
          this.AudioState = AudioConnectionState.Idle;
          this.State = ConnectionState.Initiating;
          this.DefaultCommand = (Command) null;
          break;
        case CallStates.InProgress:
          this.State = ConnectionState.TerminalConnected;
          this.AudioState = AudioConnectionState.Idle;
          this.DefaultCommand = (Command) null;
          break;
      }
    }

    internal void UpdateCallDirection()
    {
      // Every origin except Outgoing is reported as incoming.
      if (this.m_eTapiOrigin != TapiOrigin.Outgoing)
        this.Direction = "I";
      else
        this.Direction = "O";
    }

    /// <summary>
    /// Does not refresh commands; call UpdateCallState afterwards so the combined mask and the
    /// conference state take effect.
    /// </summary>
    internal void ChangeConferenceId(int id)
    {
      this.ConferenceId = id;
    }

    /// <summary>
    /// None of the setters below refresh state; callers follow them with UpdateCallState.
    /// </summary>
    internal TapiOrigin TapiOrigin
    {
      get
      {
        return this.m_eTapiOrigin;
      }
      set
      {
        this.m_eTapiOrigin = value;
      }
    }

    internal CallStates TapiCallState
    {
      get
      {
        return this.m_eTapiCallState;
      }
      set
      {
        this.m_eTapiCallState = value;
      }
    }

    internal CallStates TapiConferenceCallState
    {
      get
      {
        return this.m_eTapiConferenceCallState;
      }
      set
      {
        this.m_eTapiConferenceCallState = value;
      }
    }

    internal int TapiId
    {
      get
      {
        return this.m_iTapiId;
      }
    }

    /// <summary>
    /// Forwards the park position as a decimal string under the PARKRESULT message for the audio
    /// media type.
    /// </summary>
    internal void OnParkResultReceived(int iParkPos)
    {
      Messenger.SendMessage(MediaTypes.Audio, "PARKRESULT", iParkPos.ToString());
    }

    internal void DoCallTextChanged(string sText, string sNumber, string sNumberInternational)
    {
      if (Trace.Active)
        T.W("Connection.DoCallTextChanged - Text = '" + sText + "' - Number = '" + sNumber + "' - NumberInternational = '" + sNumberInternational + "'");
      // Replaces the remote end point with a new HfaUri from the three values, depending on the
      // origin.
      switch (this.m_eTapiOrigin)
      {
        case TapiOrigin.Outgoing:
          // An outgoing call in BusyQueued keeps its previous remote end point.
          if (this.m_eTapiCallState == CallStates.BusyQueued)
            break;
          this.ChangeRemoteEndPoint((Siemens.Runtime.Uri) new HfaUri(sNumberInternational, sNumber, sText));
          break;
        case TapiOrigin.InternalIncoming:
        case TapiOrigin.ExternalIncoming:
        case TapiOrigin.Unknown:
        case TapiOrigin.Unavailable:
        case TapiOrigin.UndefinedIncoming:
          this.ChangeRemoteEndPoint((Siemens.Runtime.Uri) new HfaUri(sNumberInternational, sNumber, sText));
          break;
        // Conferenced connections never change their remote end point here.
        case TapiOrigin.Conferenced:
          break;
        default:
          // An unknown origin is reported and the end point stays unchanged.
          Failure.DoDevelopmentRequest("unknown TapiOrigin: " + this.m_eTapiOrigin.ToString());
          break;
      }
    }

    /// <summary>
    /// All parameters are ignored; any device-specific event only triggers a full refresh.
    /// </summary>
    internal void DoCallDevspecific(int iTapiId, int iParam1, int iParam2, int iParam3)
    {
      this.UpdateCallState();
    }

    /// <summary>
    /// Returns ConferenceId only when the conference's own mask holds every bit of the requested
    /// function, otherwise the call's own id. For example, with ConferenceId 7 offering Hold, Hold
    /// goes to 7, while Dtmf that only the call offers goes to m_iTapiId.
    /// </summary>
    private int GetTapiCallIdForFunction(TapiCallFunctions efTapiCallFunctionsSoll) 
    {
      if (this.ConferenceId == 0) 
      {
        return this.m_iTapiId;
      } 
      else 
      {
        TapiCallFunctions efTapiCallFunctionsIst = (TapiCallFunctions) this.m_service.HfaProvider.MergedTapiWrapper.GetFunctions(this.ConferenceId);
        if ((efTapiCallFunctionsIst & efTapiCallFunctionsSoll) == efTapiCallFunctionsSoll)
          return this.ConferenceId;
        else 
          return this.m_iTapiId;
      }
    }

    /// <summary>
    /// A non-string argument becomes null through the as cast before it reaches SendDtmf.
    /// </summary>
    private void SendDtmfThread(object digits) 
    {
      this.m_service.HfaProvider.MergedTapiWrapper.SendDtmf(this.GetTapiCallIdForFunction(TapiCallFunctions.Dtmf), digits as string);
    }

    private void Command_Invoked(object sender, InvokedEventArgs e)
    {
      T.W("Command_Invoked - e.Id = '" + ((CommandEventArgs) e).Command.Id + "'");
      // Ids match the TapiCallFunctions names used as keys in UpdateCallState; most cases pass an
      // empty string as the extra argument.
      switch (((CommandEventArgs) e).Command.Id)
      {
        case "Accept":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Accept), TapiCallFunctions.Accept, "");
          break;
        case "Callback":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Callback), TapiCallFunctions.Callback, "");
          break;
        case "Clear":
          if (this.m_bCallDeletedFromTapi)
            break;
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Clear), TapiCallFunctions.Clear, "");
          break;
        case "ConferenceAdd":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.ConferenceAdd), TapiCallFunctions.ConferenceAdd, "");
          break;
        case "ConferenceCreate":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.ConferenceCreate), TapiCallFunctions.ConferenceCreate, "");
          break;
        case "ConferenceLeave":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.ConferenceLeave), TapiCallFunctions.ConferenceLeave, "");
          break;
        case "ConferenceRelease":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.ConferenceRelease), TapiCallFunctions.ConferenceRelease, "");
          break;
        case "ConferenceRemove":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.ConferenceRemove), TapiCallFunctions.ConferenceRemove, "");
          break;
        case "Consultation":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Consultation), TapiCallFunctions.Consultation, "");
          break;
        case "Dtmf":
          // Nothing is sent unless a Digit parameter exists with a non-empty value; both failures
          // are reported as development requests.
          CommandParam param = ((CommandEventArgs) e).Command.GetParam("Digit");
          if (param == null)
          {
            Failure.DoDevelopmentRequest("No Param-Object for Dtmf-Command");
            break;
          }
          if (param.Value != "")
          {
            this.m_service.HfaProvider.MergedTapiWrapper.SendDtmf(this.GetTapiCallIdForFunction(TapiCallFunctions.Dtmf), param.Value);
            break;
          }
          Failure.DoDevelopmentRequest("No value in Param-Object for Dtmf-Command");
          break;
        case "Hold":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Hold), TapiCallFunctions.Hold, "");
          break;
        case "Park":
          // SetFunctions reports success as a bool; on success the first parameter, if there is
          // one, is set to "1" so the invoker can read the result, and on failure this is only
          // traced.
          if (this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Park), TapiCallFunctions.Park, ""))
          {
            if (((CommandEventArgs) e).Command.Params.Length <= 0)
              break;
            ((CommandEventArgs) e).Command.Params[0].Value = "1";
            break;
          }
          if (!Trace.Active)
            break;
          T.W("Error in SetFunctions(PARKEN)");
          break;
        case "Return":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Return), TapiCallFunctions.Return, "");
          break;
        case "Toggle":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Toggle), TapiCallFunctions.Toggle, "");
          break;
        case "Transfer":
          this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.Transfer), TapiCallFunctions.Transfer, "");
          break;
        case "TransferTo":
          // The destination must be in the first parameter; without one, nothing is sent.
          if (((CommandEventArgs) e).Command.Params.Length <= 0)
          {
            if (!Trace.Active)
              break;
            T.W("cannot invoke feature 'transfer to', because of invalid parameter");
            break;
          }
          else
          {
            string destination = ((CommandEventArgs) e).Command.Params[0].Value;
            string internationalId = destination;
            string localId = destination;
            // Each conversion that throws is reported and leaves its variable at the previous
            // value, so the number sent falls back step by step rather than aborting the transfer.
            try
            {
              internationalId = E164Convert.ToInternational(destination, this.m_service.HfaProvider.DialupParam);
              if (Trace.Active)
                T.W("E164-Convert - sDestination '" + destination + "' was converted to InternationalId '" + internationalId + "'");
            }
            catch (Exception ex)
            {
              Failure.DoException(ex, (object) destination);
            }
            // If ToInternational threw, internationalId is still the raw destination, so ToLocal
            // is then tried on that raw text.
            localId = internationalId;
            try
            {
              localId = E164Convert.ToLocal(internationalId, this.m_service.HfaProvider.DialupParam);
              if (Trace.Active)
                T.W("E164-Convert - InternationalId '" + internationalId + "' was converted to LocalId '" + localId + "'");
            }
            catch (Exception ex)
            {
              Failure.DoException(ex, (object) destination);
            }
            if (Trace.Active)
              T.W("TransferTo - sDestination = '" + destination + "' - InternationalId = '" + internationalId + "' - LocalId = '" + localId + "'");
            // Only the local form is sent, or the international or raw form if the later
            // conversions failed.
            this.m_service.HfaProvider.MergedTapiWrapper.SetFunctions(this.GetTapiCallIdForFunction(TapiCallFunctions.TransferTo), TapiCallFunctions.TransferTo, localId);
            break;
          }
        default:
          // An id with no case here reaches no wrapper call.
          Failure.DoDevelopmentRequest("Unknown command.Id = " + ((CommandEventArgs) e).Command.Id);
          break;
      }
    }
  }
}
