/*
 * Mirrors the provider's forward features as forward commands. The constructor subscribes to the
 * feature manager's FeatureAdded and FeatureRemoved events and replays the features already there,
 * so each DeviceForward gets one SipForward, paired in m_dictForwards. Checked and enabled changes
 * flow from feature to command, and invoking a command flows back to its feature's Invoke. Add,
 * change and delete requests only add or remove features on the feature manager; the command list
 * follows through the two event handlers. Every access to m_dictForwards is under a lock on it.
 */
using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;
using Forward = Siemens.OptiClient.DeviceService.Forwards.Forward;

namespace Siemens.OptiClient.SIPFunctional.Device
{
  /// <summary>
  /// The forwards of the SIP device: one SipForward for each forward feature of the provider,
  /// checked and enabled as the feature is; invoking it invokes the feature, which the provider
  /// switches. Added, changed and deleted forwards are forward features of the provider.
  /// </summary>
  internal class SipForwardsManager : Siemens.OptiClient.DeviceService.Forwards.Manager
  {
    /// <summary>
    /// {0} takes the mode's display text and {1} the destination, as Features_FeatureAdded formats
    /// it.
    /// </summary>
    private static readonly string l_sText = Lng.GetString("SipForwardsManager", "DefaultText", "{0} zu {1}");
    private static readonly string l_sModeUnconditional = Lng.GetString("SipForwardsManager", "forwardmodeUnconditional.Text", "immer");
    private static readonly string l_sModeBusy = Lng.GetString("SipForwardsManager", "forwardmodeBusy", "Besetzt");
    private static readonly string l_sModeNoAnswer = Lng.GetString("SipForwardsManager", "forwardmodeNoAnswer", "Nach Zeit");

    private DeviceFeatureManager m_managerFeatures;
    /// <summary>
    /// Maps each provider feature to its command; FeatureOf searches it by value, ForwardOf by key.
    /// </summary>
    private Dictionary<DeviceForward, SipForward> m_dictForwards = new Dictionary<DeviceForward, SipForward>();

    public SipForwardsManager(DeviceFeatureManager managerFeatures)
      : base(Lng.GetString("DeviceService", "ForwardsManager.Text", "Rufumleitungen"), false)
    {
      m_managerFeatures = managerFeatures;
      Enabled = true;
      // The modes are registered before the existing features are replayed, so their texts exist
      // when Features_FeatureAdded formats a forward's text.
      AddMode(DeviceForward.Modes.Unconditional.ToString(), l_sModeUnconditional);
      AddMode(DeviceForward.Modes.Busy.ToString(), l_sModeBusy);
      AddMode(DeviceForward.Modes.NoAnswer.ToString(), l_sModeNoAnswer);
      m_managerFeatures.FeatureAdded += new EventHandler<DeviceFeatureEventArgs>(Features_FeatureAdded);
      m_managerFeatures.FeatureRemoved += new EventHandler<DeviceFeatureEventArgs>(Features_FeatureRemoved);
      // Existing features go through the same handler as new ones, so they become commands the
      // same way.
      foreach (DeviceFeature feature in m_managerFeatures.Features)
        Features_FeatureAdded(m_managerFeatures, new DeviceFeatureEventArgs(feature));
    }

    /// <summary>
    /// Adds a forward feature to the provider; a forward of the mode and destination is there once.
    /// </summary>
    public override void AddRequest(string sMode, string sDestination, string sUserText)
    {
      // Forwards are looked up by the key mode:destination, e.g. "Busy:4711"; a second request for
      // that pair adds nothing.
      if (ContainsKey(sMode + ":" + sDestination))
        return;
      // sMode must be a name of DeviceForward.Modes, such as "Busy"; Enum.Parse throws
      // ArgumentException otherwise.
      DeviceForward feature = new DeviceForward((DeviceForward.Modes)Enum.Parse(typeof(DeviceForward.Modes), sMode), sDestination);
      feature.Text = sUserText;
      // The command appears only when the feature manager raises FeatureAdded for this feature.
      m_managerFeatures.Add(feature);
    }

    /// <summary>
    /// Replaces the forward by one of the new mode and destination that is switched as it was.
    /// </summary>
    public override void ChangeRequest(Forward forward, string sMode, string sDestination, string sText)
    {
      // Read before the delete, since the old forward is gone afterwards.
      bool bChecked = forward.Checked;
      DeleteRequest(forward);
      AddRequest(sMode, sDestination, sText);
      // Null unless a command with this key exists by now, that is, FeatureAdded has already run
      // for the new feature or the pair was already there.
      SipForward forwardNew = (SipForward)GetCommand(sMode + ":" + sDestination);
      // One Invoke reaches the feature through Forward_Invoked; e.g. the old forward was on and
      // the new one arrives off, so it is invoked once to switch it on.
      if (forwardNew != null && forwardNew.Checked != bChecked)
        forwardNew.Invoke();
    }

    public override void DeleteRequest(Forward forward)
    {
      m_managerFeatures.Remove(FeatureOf(forward));
    }

    /// <summary>
    /// Linear search comparing commands by reference; null when the command is not one of these
    /// forwards.
    /// </summary>
    private DeviceForward FeatureOf(Command forward)
    {
      lock (m_dictForwards)
      {
        foreach (KeyValuePair<DeviceForward, SipForward> pair in m_dictForwards)
        {
          if (pair.Value == forward)
            return pair.Key;
        }
      }
      return null;
    }

    private void Features_FeatureAdded(object sender, DeviceFeatureEventArgs e)
    {
      DeviceForward feature = e.Feature as DeviceForward;
      // Features that are not forwards get no command.
      if (feature == null)
        return;
      string sMode = feature.Mode.ToString();
      // E.g. mode Busy to 4711 gives the Busy mode text and 4711 filled into l_sText.
      SipForward forward = new SipForward(sMode, feature.Destination, string.Format(l_sText, GetModeText(sMode), feature.Destination), feature.Text);
      // The state is copied before the handlers are attached, so the command starts in the
      // feature's current state.
      forward.SetCheckedTo(feature.Checked);
      forward.SetEnabledTo(feature.Enabled);
      lock (m_dictForwards)
        m_dictForwards[feature] = forward;
      feature.CheckedChanged += new EventHandler(Feature_CheckedChanged);
      feature.EnabledChanged += new EventHandler(Feature_EnabledChanged);
      forward.Invoked += new Command.InvokedEventHandler(Forward_Invoked);
      // Added last, once the command is paired and wired.
      Add(forward);
    }

    private void Features_FeatureRemoved(object sender, DeviceFeatureEventArgs e)
    {
      DeviceForward feature = e.Feature as DeviceForward;
      SipForward forward;
      lock (m_dictForwards)
      {
        // An unknown or non-forward feature was never wired, so there is nothing to detach.
        if (feature == null || !m_dictForwards.TryGetValue(feature, out forward))
          return;
        m_dictForwards.Remove(feature);
      }
      // A new delegate on the same target and method equals the one added, so this removes the
      // subscription.
      feature.CheckedChanged -= new EventHandler(Feature_CheckedChanged);
      feature.EnabledChanged -= new EventHandler(Feature_EnabledChanged);
      forward.Invoked -= new Command.InvokedEventHandler(Forward_Invoked);
      Remove(forward);
    }

    private SipForward ForwardOf(DeviceForward feature)
    {
      SipForward forward;
      lock (m_dictForwards)
        m_dictForwards.TryGetValue(feature, out forward);
      return forward;
    }

    private void Feature_CheckedChanged(object sender, EventArgs e)
    {
      SipForward forward = ForwardOf((DeviceForward)sender);
      // Null when the feature was removed from the dictionary meanwhile.
      if (forward != null)
        forward.SetCheckedTo(((DeviceForward)sender).Checked);
    }

    private void Feature_EnabledChanged(object sender, EventArgs e)
    {
      SipForward forward = ForwardOf((DeviceForward)sender);
      if (forward != null)
        forward.SetEnabledTo(((DeviceForward)sender).Enabled);
    }

    private void Forward_Invoked(object sender, InvokedEventArgs e)
    {
      // e.Command is the SipForward that was invoked; the provider switches the feature, and its
      // CheckedChanged updates the command.
      DeviceForward feature = FeatureOf(e.Command);
      if (feature != null)
        feature.Invoke();
    }
  }
}
