using System;
using Siemens.Communication;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Providers;

namespace Siemens.OptiClient.Communication
{
  /// <summary>
  /// The sound commands of a telephony provider: green answers the ringing call, red clears
  /// the call, mute switches the microphone of the call off and on and is checked while the
  /// connected call is muted; those and the volume are the commands it offers.
  /// </summary>
  public class SoundService : Siemens.OptiClient.SoundService.SoundService
  {
    private IAudioServiceProvider m_audioServiceProvider;
    private LineManager m_lineManager;

    public SoundService(Provider provider)
      : base(provider, true, true, true, true, false, false, false, true, true, false)
    {
      GreenCommand.Invoked += GreenCommand_Invoked;
      RedCommand.Invoked += RedCommand_Invoked;
      MuteCommand.Invoked += MuteCommand_Invoked;
    }

    /// <summary>
    /// The provider whose calls the commands act on.
    /// </summary>
    public IAudioServiceProvider AudioServiceProvider
    {
      get { return m_audioServiceProvider; }
      set
      {
        if (m_audioServiceProvider != null)
        {
          m_audioServiceProvider.CallManager.CallRemoved -= CallManager_CallChanged;
          m_audioServiceProvider.CallManager.CallStateChanged -= CallManager_CallChanged;
        }
        m_audioServiceProvider = value;
        if (m_audioServiceProvider != null)
        {
          m_audioServiceProvider.CallManager.CallRemoved += CallManager_CallChanged;
          m_audioServiceProvider.CallManager.CallStateChanged += CallManager_CallChanged;
        }
      }
    }

    public LineManager LineManager
    {
      get { return m_lineManager; }
      set { m_lineManager = value; }
    }

    private void GreenCommand_Invoked(object sender, InvokedEventArgs e)
    {
      InvokeCallCommand(CallState.Alerting, "Accept");
    }

    private void RedCommand_Invoked(object sender, InvokedEventArgs e)
    {
      InvokeCallCommand(CallState.None, "Clear");
    }

    private void MuteCommand_Invoked(object sender, InvokedEventArgs e)
    {
      IAudioMediaHandler audio = ConnectedAudio();
      if (audio != null)
      {
        audio.Muted = !audio.Muted;
        MuteCommand.SetCheckedTo(audio.Muted);
      }
    }

    /// <summary>
    /// Mute follows the calls: checked while the connected call is muted.
    /// </summary>
    private void CallManager_CallChanged(object sender, CallEventArgs e)
    {
      IAudioMediaHandler audio = ConnectedAudio();
      MuteCommand.SetCheckedTo(audio != null && audio.Muted);
    }

    /// <summary>
    /// The audio of the connected call, null without one.
    /// </summary>
    private IAudioMediaHandler ConnectedAudio()
    {
      Call call = FindCall(CallState.Connected);
      return call == null ? null : Array.Find(call.MediaHandler, delegate(IMediaHandler handler) { return handler is IAudioMediaHandler; }) as IAudioMediaHandler;
    }

    /// <summary>
    /// Invokes the command on the first call in the state (any call for None).
    /// </summary>
    private void InvokeCallCommand(CallState state, string sCommandId)
    {
      Call call = FindCall(state);
      CallCommand command = call == null ? null : call.CommandCollection[sCommandId];
      if (command != null && command.Enabled)
        command.Invoke();
    }

    private Call FindCall(CallState state)
    {
      if (m_audioServiceProvider == null)
        return null;
      return Array.Find(m_audioServiceProvider.CallManager.Calls, delegate(Call call) { return state == CallState.None || call.State == state; });
    }
  }
}
