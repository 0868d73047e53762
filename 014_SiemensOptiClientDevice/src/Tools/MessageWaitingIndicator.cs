/*
 * Status-bar panel that shows itself, and starts the indicator service, while the device service's
 * MessageWaiting command is checked. At construction it looks up the device service and an
 * IIndicator service. It then binds to the first action whose id matches MessageWaiting, ignoring
 * case, and watches the actions manager for that command being added or removed. Checked changes,
 * additions and removals are posted to Application.SyncContext before the panel or indicator is
 * touched. As an IButtonControl, a click invokes the bound command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Siemens.Collections.Generic;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.DeviceService.Actions;

using Application = Siemens.OptiClient.Runtime.Application;

namespace Siemens.OptiClient.Device.Tools
{
  class MessageWaitingIndicator : UltraStatusPanel, IButtonControl
  {
    /// <summary>
    /// Null when no IIndicator service is found; initialization then returns before any event is
    /// subscribed.
    /// </summary>
    IIndicator _indicator;

    DeviceService.DeviceService _deviceService;
    /// <summary>
    /// The same id is passed to Start and Stop.
    /// </summary>
    readonly string             _sIndicatorId = @"MessageWaiting";
    /// <summary>
    /// The bound command; the remove handler compares against it by reference.
    /// </summary>
    Command                     _commandMessageWaiting;

    public MessageWaitingIndicator()
    {
      InitializeComponent();
      InitializeMessageWaitingIndicator();
    }

    /// <summary>
    /// The panel starts hidden with a fixed grey text colour and is shown only once the command is
    /// checked.
    /// </summary>
    void InitializeComponent()
    {
      Appearance.ForeColor = Color.FromArgb(165, 168, 174);
      Appearance.Image = OptiClientSchema.LoadImage(@"MessageWaiting");
      Enabled = true;
      Visible = false;
      SizingMode = PanelSizingMode.Automatic;
      Style = PanelStyle.AutoStatusText;
      Width = 40;
    }

    void InitializeMessageWaitingIndicator()
    {
      _deviceService = PluginManager.GetService(typeof(Siemens.OptiClient.DeviceService.DeviceService)) as Siemens.OptiClient.DeviceService.DeviceService;
      if (_deviceService == null)
        return;

      _indicator = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IIndicator)) as IIndicator;
      if (_indicator == null)
        return;

      // Stops at the first match, so only one command is bound even if several ids match.
      foreach (Command command in _deviceService.ActionsManager.Items)
      {
        if (AddMessageWaitingDeviceAction(command))
          break;
      }

      _deviceService.ActionsManager.ItemAdded += ActionsManager_ItemAdded;
      _deviceService.ActionsManager.ItemRemoved += ActionsManager_ItemRemoved;
    }

    /// <summary>
    /// Returns true only when the id equals MessageWaiting, ignoring case. It then stores the
    /// command and copies its tooltip. If the command is already checked, it starts the indicator
    /// and shows the panel. Finally it subscribes to CheckedChanged.
    /// </summary>
    bool AddMessageWaitingDeviceAction(Command command)
    {
      if (string.Compare(command.Id, "MessageWaiting", true) == 0)
      {
        _commandMessageWaiting = command;
        if (_commandMessageWaiting != null)
        {
          ToolTipText = _commandMessageWaiting.TooltipText;
          if (_indicator != null)
          {
            if (_commandMessageWaiting.Checked == true)
            {
              _indicator.Start(_sIndicatorId, _commandMessageWaiting.Text, _commandMessageWaiting.TooltipText);
              Visible = true;
            }
          }

          _commandMessageWaiting.CheckedChanged += deviceActionMessageWaiting_CheckedChanged;

          return true;
        }
      }
      return false;
    }
    void ActionsManager_ItemRemoved(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
    {
      // The reference comparison filters out every other removed action before anything is posted.
      if (_commandMessageWaiting != e.Value)
        return;
      Application.SyncContext.Post(ActionsManager_ItemRemoved, e.Value);
    }

    /// <summary>
    /// Stops the indicator, unsubscribes from the command and hides the panel.
    /// </summary>
    void ActionsManager_ItemRemoved(object state)
    {
      if (_indicator != null)
        _indicator.Stop(_sIndicatorId);

      if (_commandMessageWaiting != null)
        _commandMessageWaiting.CheckedChanged -= deviceActionMessageWaiting_CheckedChanged;

      Visible = false;
    }

    void ActionsManager_ItemAdded(object sender, DictionaryManager<string, Command>.ItemEventArgs e)
    {
      // Only ids matching MessageWaiting, ignoring case, are posted; AddMessageWaitingDeviceAction
      // then binds the command.
      if (string.Compare(e.Value.Id, "MessageWaiting", true) != 0)
        return;
      Application.SyncContext.Post(ActionsManager_ItemAdded, e.Value);
    }

    void ActionsManager_ItemAdded(object state)
    {
      Command command = state as Command;
      if (command == null) return;
      AddMessageWaitingDeviceAction(command);
    }

    void deviceActionMessageWaiting_CheckedChanged(object sender, EventArgs e)
    {
      Application.SyncContext.Post(deviceActionMessageWaiting_CheckedChanged, e);
    }

    /// <summary>
    /// Reads the command's Checked value when the posted call runs, not when the event fired, and
    /// starts or stops the indicator to match.
    /// </summary>
    void deviceActionMessageWaiting_CheckedChanged(object state)
    {
      if(_indicator == null) return;
      if (_commandMessageWaiting.Checked == true)
      {
        _indicator.Start(_sIndicatorId, _commandMessageWaiting.Text, _commandMessageWaiting.TooltipText);
        Visible = true;
      }
      else
      {
        _indicator.Stop(_sIndicatorId);
        Visible = false;
      }
      Visible = _commandMessageWaiting.Checked ;
    }

    #region IButtonControl Members

    /// <summary>
    /// Does nothing until a MessageWaiting command has been bound.
    /// </summary>
    public void PerformClick()
    {
      if (_commandMessageWaiting != null)
        _commandMessageWaiting.Invoke();
    }

    DialogResult _DialogResult;
    public DialogResult DialogResult
    {
      get
      {
        return _DialogResult;
      }
      set
      {
        _DialogResult = value;
      }
    }

    bool _IsDefault;
    public void NotifyDefault(bool value)
    {
      _IsDefault = value;
    }
    #endregion
  }
}
