/*
 * Gives phone controls one place to read and drive device features. Hunting group busy and stop,
 * second call waiting, and the related state checks use the command manager that the device
 * service exposes as StatesManager, looked up again on every call. Hunting group login and logoff
 * are found instead among the device features of a DeviceService obtained from PluginManager.
 * Simultaneous ring questions go to the first service provider implementing
 * ISimultaneousRingServiceProvider, and the volume bar is reached by walking the loaded plugins
 * for a bar control. No lookup result is cached, and when a service or command is missing these
 * checks return false, getters return null and actions do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Siemens.Communication;
using Siemens.Collections;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Controls;
using System.Management;
using System.Xml.Serialization;
using System.Windows.Forms;

using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// No constructor is declared, so the implicit public one exists beside getInstance; an
    /// instance holds no per-object state, only the shared constants.
    /// </summary>
    public class CommandsUtils
    { 
        /// <summary>
        /// Created on the first getInstance call and then returned by every later call.
        /// </summary>
        private static CommandsUtils _commandsUtils;  
        /// <summary>
        /// Ids passed unchanged to GetCommand; Preview and VideoCall are also the two ids
        /// GetDeviceFeatureCommand routes to the video lookup instead of the states manager.
        /// </summary>
        internal const string VIDEO_COMMAND_PREVIEW = "Preview";
        internal const string VIDEO_COMMAND_STREAMING = "Streaming";
        internal const string VIDEO_COMMAND_VIDEOCALL = "VideoCall";
        internal const string VIDEO_COMMAND_CHANGELAYOUT = "ChangeLayout";
        internal const string SOUND_COMMAND_GREEN = "Green";
        internal const string SOUND_COMMAND_RED = "Red";
        internal const string SOUND_COMMAND_MUTE = "Mute";
        internal const string SOUND_COMMAND_RECORD = "Record";
        internal const string SOUND_COMMAND_SECOND_SET = "Secondset";
        internal const string SOUND_COMMAND_FREE_SET = "Freeset";
        internal const string SOUND_COMMAND_HEAD_SET = "Headset";
  
        /// <summary>
        /// Device command ids looked up in the states manager; each hunting group and second call
        /// method below reads exactly one of these.
        /// </summary>
        internal const string DEVICE_COMMAND_PICKUP = "PickUpGroup";
        internal const string DEVICE_COMMAND_SECOND_CALL_WAITING = "SecondCallWaiting";
        internal const string DEVICE_COMMAND_SECOND_CALL_WITHOUT_TONE = "SecondCallWithoutTone";
        internal const string DEVICE_COMMAND_HUNTING_GROUP_BUSY = "HuntingGroupBusy";
        internal const string DEVICE_COMMAND_HUNTING_GROUP_STOP = "HuntingGroupStop";
        /// <summary>
        /// Unlike the ids above, these are matched against DeviceFeature.Id with ==, an ordinal,
        /// case-sensitive comparison, so a feature reported as "huntinggrouplogin" would not be
        /// found.
        /// </summary>
        private const string HUNTING_GROUP_LOGIN = "HuntingGroupLogin";
        private const string HUNTING_GROUP_LOGOFF = "HuntingGroupLogoff";
  
        /// <summary>
        /// Kept lowercase because bar control names are lowercased with ToLowerInvariant before
        /// comparison, so a bar named "VolumeBarControl" matches.
        /// </summary>
        internal const string VOLUME_COMMAND_VOLUMEBARCONTROL = "volumebarcontrol";

        public static CommandsUtils getInstance()
        {
            // The first call finds the field null and creates the instance; later calls find it
            // set and return the same object.
            if (_commandsUtils == null)
            {
                _commandsUtils = new CommandsUtils();
            }
            return _commandsUtils;
        }

        /// <summary>
        /// Returns the device service only when its Id is exactly "DeviceService"; a registered
        /// service with any other Id is treated as absent and null comes back, which every
        /// states-manager check below turns into false.
        /// </summary>
        internal OptiClient.DeviceService.DeviceService queryOpenScapeDeviceService()
        {
            OptiClient.DeviceService.DeviceService value = null;

            // A direct cast: a null result passes through as null, while an object of another type
            // would throw InvalidCastException here.
            OptiClient.DeviceService.DeviceService deviceService = (OptiClient.DeviceService.DeviceService)PluginManager.GetService(typeof(OptiClient.DeviceService.DeviceService));

            if (deviceService != null)
            {
                if (deviceService.Id == "DeviceService")
                {
                    value = deviceService;
                }
            }

            return value;
        }
     
        /// <summary>
        /// Walks the registered service providers in enumeration order and returns the first that
        /// implements ISimultaneousRingServiceProvider, or null when none does, so with two such
        /// providers only the first is ever consulted.
        /// </summary>
        private ISimultaneousRingServiceProvider querySimultaneousRingServiceProvider()
        {
            foreach (Siemens.Communication.IServiceProvider serviceProvider in Siemens.Communication.ServiceProviderManager.ServiceProvider)
            {
                ISimultaneousRingServiceProvider value = serviceProvider as ISimultaneousRingServiceProvider;
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Looked up again on each call instead of being cached, so a device service registered
        /// later is picked up; null when queryOpenScapeDeviceService finds none.
        /// </summary>
        public Siemens.OptiClient.Common.Commands.CommandManager getStatesManager()
        {
            Siemens.OptiClient.Common.Commands.CommandManager value = null;

            OptiClient.DeviceService.DeviceService deviceService = queryOpenScapeDeviceService();
            if (deviceService != null)
            {
                value = deviceService.StatesManager;
            }
            else
            {
            }
      
            return value;
        }

        private CommandManager getVideoCommandManager()
        {
            CommandManager value = null;

            return value;
        }

        public bool IsVideoEnabled()
        {
            bool value = false;

            return value;
        }

        public bool IsVideoPreviewChecked()
        {
            bool value = false;

            return value;
        }

        private Siemens.OptiClient.Common.Commands.Command GetVideoCommand(string id)
        {
            Siemens.OptiClient.Common.Commands.Command value = null;

            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getVideoCommandManager();
            if (commandsManager != null)
            {
                value = commandsManager.GetCommand(id);
            }
            else
            {
            }

            return value;
        }


        /// <summary>
        /// A null id returns null before any comparison. Preview and VideoCall go to
        /// GetVideoCommand, every other id goes to the states manager, so for example
        /// "HuntingGroupBusy" is looked up there.
        /// </summary>
        private Command GetDeviceFeatureCommand(string id)
        {
            Command value = null;

            if (id == null)
                return value;

            if (id.Equals(VIDEO_COMMAND_PREVIEW))
            {
                value = GetVideoCommand(VIDEO_COMMAND_PREVIEW);
            }
            else if (id.Equals(VIDEO_COMMAND_VIDEOCALL))
            {
                value = GetVideoCommand(VIDEO_COMMAND_VIDEOCALL);
            }
            else
            {
                Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
                if (commandsManager != null)
                {
                    value = commandsManager.GetCommand(id);
                }
                else
                {
                }
            }
          
            return value;
        }

        /// <summary>
        /// True only when the manager exists, the command exists and it reports Available; a
        /// missing manager or missing command both give false.
        /// </summary>
        public bool IsHuntingGroupBusyAvailable()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_BUSY);
                if(command != null)
                {
                    if(command.Available)
                    {
                        value = true;
                    }
                }
            }
            else
            {
            }

            return value;
        }

        /// <summary>
        /// Reads Enabled, not Available, and does not require Available first, unlike the Checked
        /// queries further down.
        /// </summary>
        public bool IsHuntingGroupBusyEnabled()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_BUSY);
                if(command != null)
                {
                    if(command.Enabled)
                    {
                        value = true;
                    }
                }
            }
            else
            {
            }

            return value;
        }

        public bool IsHuntingGroupStopAvailable()
        {
            bool value = false;
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_STOP);
                if(command != null)
                {
                    if(command.Available)
                    {
                        value = true;
                    }
                }
            }
            else
            {
            }
            return value;
        }

        /// <summary>
        /// Uses the device feature list rather than the states manager, and needs both a
        /// HuntingGroupLogin and a HuntingGroupLogoff feature; one without the other gives false.
        /// </summary>
        public bool IsHuntingGroupLoginLogoffAvailable()
        {
            Siemens.OptiClient.Communication.DeviceService.DeviceService deviceService = PluginManager.GetService(typeof(Siemens.OptiClient.Communication.DeviceService.DeviceService)) as Siemens.OptiClient.Communication.DeviceService.DeviceService;
            if (deviceService != null && deviceService.DeviceFeatureManager != null)
            {
                bool loginAvailable = false;
                bool logoffAvailable = false;
                // The two flags persist across iterations, so feature order does not matter:
                // logoff listed first and login last still yields true.
                foreach (DeviceFeature deviceFeature in deviceService.DeviceFeatureManager.Features)
                {
                    if (deviceFeature.Id == HUNTING_GROUP_LOGIN)
                    {
                        loginAvailable = true;
                    }
                    else if (deviceFeature.Id == HUNTING_GROUP_LOGOFF)
                    {
                        logoffAvailable = true;
                    }
                    // Because == binds tighter than &, this reads as loginAvailable &
                    // (logoffAvailable == true), true once both flags are set; the loop then
                    // returns early without scanning the remaining features.
                    if (loginAvailable & logoffAvailable == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        public bool IsHuntingGroupStopEnabled()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_STOP);
                if(command != null)
                {
                    if(command.Enabled)
                    {
                        value = true;
                    }
                }
            }
            else
            {
            }

            return value;
        }

        /// <summary>
        /// Checked means the command is Available and its State string equals "Checked" exactly; an
        /// unavailable command reports false whatever its State says.
        /// </summary>
        public bool IsHuntingGroupBusyChecked()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_BUSY);
                if(command != null)
                {
                    if(command.Available)
                    {
                        if(command.State == "Checked")
                        {
                            value = true;
                        }
                    }
                }
            }
            else
            {
            }

            return value;
        }

        public bool IsHuntingGroupStopChecked()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
        
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_STOP);
                if(command != null)
                {
                    if(command.Available)
                    {
                        if(command.State == "Checked")
                        {
                            value = true;
                        }
                    }
                }
            }
            else
            {
            }

            return value;
        }

        /// <summary>
        /// Invokes the busy command only when it is present and Available; otherwise nothing
        /// happens and the caller gets no sign of it, so IsHuntingGroupBusyAvailable tells a caller
        /// beforehand whether this will act.
        /// </summary>
        public void HuntingGroupBusy()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_BUSY);
                if (command != null)
                {
                    if (command.Available)
                    {
                        command.Invoke();
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Returns the command only while it is Available, so null covers three cases: no manager,
        /// no command, or an unavailable command.
        /// </summary>
        public Siemens.OptiClient.Common.Commands.Command GetHuntingGroupBusyCommand()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if (commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_BUSY);
                if (command != null)
                {
                    if (command.Available)
                    {

                        return command;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same guard as HuntingGroupBusy: the stop command is invoked only if present and
        /// Available, silently skipped otherwise.
        /// </summary>
        public void HuntingGroupStop()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;

                command = commandsManager.GetCommand(DEVICE_COMMAND_HUNTING_GROUP_STOP);
                if(command != null)
                {
                    if(command.Available)
                    {
                        command.Invoke();
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Login and logoff bypass the states manager and invoke a device feature by id through
        /// InvokeHuntingGroupFeature.
        /// </summary>
        public void HuntingGroupLogin()
        {
            InvokeHuntingGroupFeature(HUNTING_GROUP_LOGIN);
        }

        public void HuntingGroupLogoff()
        {
            InvokeHuntingGroupFeature(HUNTING_GROUP_LOGOFF);
        }

        /// <summary>
        /// Invokes only the first feature whose Id matches and then stops; with no service, no
        /// feature manager or no matching feature, nothing is invoked.
        /// </summary>
        private void InvokeHuntingGroupFeature(string huntingGroupFeature)
        {
            Siemens.OptiClient.Communication.DeviceService.DeviceService deviceService = PluginManager.GetService(typeof(Siemens.OptiClient.Communication.DeviceService.DeviceService)) as Siemens.OptiClient.Communication.DeviceService.DeviceService;
            if (deviceService != null && deviceService.DeviceFeatureManager != null)
            {
                foreach (DeviceFeature deviceFeature in deviceService.DeviceFeatureManager.Features)
                {
                    if (deviceFeature.Id == huntingGroupFeature)
                    {
                        deviceFeature.Invoke();
                        break;
                    }
                }
            }
        }

        public Siemens.OptiClient.Common.Commands.Command GetCameraPreviewCommand()
        {
            return null;
        }

        public bool IsCameraPreviewAvailable()
        {
            bool value = false;

            return value;
        }

        public void CameraPreview()
        {

        }

        public bool ShowRemoteVideo(bool show)
        {
            return false;
        }

        public void EnableVideoActivationSupport(bool enable)
        {

        }

        public void SetInactiveVideoForTheNextCall(bool inactive)
        {

        } 

        public bool IsVideoActive()
        {
            return false;
        }

        public void ActivateVideo(bool activate)
        {

        }
        
        /// <summary>
        /// Reports the State of the SecondCallWaiting command without checking Available, so an
        /// unavailable command whose State is "Checked" still yields true.
        /// </summary>
        public bool SecondCallWaitingState()
        {
            bool value = false;
      
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_SECOND_CALL_WAITING);
                if(command != null)
                {
                    if(command.State == "Checked")
                    {
                        value = true;
                    }
                }

            }
            else
            {
            }

            return value;
        }

        /// <summary>
        /// Reads the SecondCallWithoutTone command, the same one SecondCallWaitingWithTone invokes,
        /// and like SecondCallWaitingState ignores Available.
        /// </summary>
        public bool SecondCallWaitingWithToneState()
        {
            bool value = false;

            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if (commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_SECOND_CALL_WITHOUT_TONE);
                if (command != null)
                {
                    if (command.State == "Checked")
                    {
                        value = true;
                    }
                }
            }
            else
            {
            }

            return value;
        }


        /// <summary>
        /// Invokes SecondCallWaiting only when the command is present and Available; otherwise a
        /// no-op.
        /// </summary>
        public void SecondCallWaiting()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_SECOND_CALL_WAITING);
                if (command != null)
                {
                    if (command.Available)
                    {
                        command.Invoke();
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Checks the same command SecondCallWaiting invokes, so true here means that call will
        /// reach Invoke.
        /// </summary>
        public bool IsCallWaitingAvailable()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if (commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_SECOND_CALL_WAITING);
                if (command != null)
                {
                    if (command.Available)
                   {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Invokes the SecondCallWithoutTone command under the same present-and-Available guard.
        /// </summary>
        public void SecondCallWaitingWithTone()
        {
            Siemens.OptiClient.Common.Commands.CommandManager commandsManager = getStatesManager();
            if(commandsManager != null)
            {
                Siemens.OptiClient.Common.Commands.Command command;
                command = commandsManager.GetCommand(DEVICE_COMMAND_SECOND_CALL_WITHOUT_TONE);
                if (command != null)
                {
                    if (command.Available)
                    {
                        command.Invoke();
                    }
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Hands the form to the private overload through SyncContext.Post rather than calling it
        /// directly; the overload chosen is the one taking object, which matches
        /// SendOrPostCallback.
        /// </summary>
        public void VolumeBarControl(System.Windows.Forms.Form form)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(new System.Threading.SendOrPostCallback(VolumeBarControl), form);
        }

        /// <summary>
        /// Keeps only ControlsPlugin entries from the combined list, and for each whose volume bar
        /// also implements ICommandValue calls ClickButtonSelector with the form, so two such
        /// plugins would each receive a call.
        /// </summary>
        private void VolumeBarControl(object form)
        {
            // The as cast gives null when the posted object is not a Form, and that null is then
            // what ClickButtonSelector receives.
            Form frm = form as Form;
            var plugins = new ArrayList();
            // AddRange copies the current contents of each collection, so the walk works on a
            // snapshot and plugins added meanwhile are not visited.
            plugins.AddRange(PluginManager.ProviderPlugins);
            plugins.AddRange(PluginManager.AdapterPlugins);
            plugins.AddRange(PluginManager.ControlsPlugins);
            // The foreach casts every element to Plugin, so an element of another type in any of
            // the three lists would throw InvalidCastException.
            foreach (Plugin pugin in plugins)
            {
                if (pugin is ControlsPlugin)
                {
                    // Only ControlsPlugin instances can yield a bar, so provider and adapter
                    // plugins never get past the is check above.
                    var iu = GetBarControlFromPlugins(pugin) as ICommandValue;
                    if (iu != null)
                    {
                        // Repeats the lookup; since GetBarControl returns only bars whose
                        // lowercased name is volumebarcontrol, the case below matches for that
                        // bar.
                        var name =
                            ((System.Windows.Forms.Control)GetBarControlFromPlugins(pugin)).Name.ToLowerInvariant();
                        switch (name)
                        {
                            case VOLUME_COMMAND_VOLUMEBARCONTROL:
                                iu.ClickButtonSelector(frm);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null for any plugin that is not a ControlsPlugin; otherwise the search is delegated to
        /// GetBarControl.
        /// </summary>
        private BarControl GetBarControlFromPlugins(Plugin plugin)
        {
            if (plugin is ControlsPlugin)
            {
                return GetBarControl(plugin as ControlsPlugin);
            }
            return null;
        }

        /// <summary>
        /// Returns the first bar whose name, lowercased invariantly, equals volumebarcontrol, e.g.
        /// "VolumeBarControl" or "VOLUMEBARCONTROL"; null when no bar matches or the plugin has no
        /// bars.
        /// </summary>
        private BarControl GetBarControl(ControlsPlugin controlsPlugin)
        {
            foreach (BarControl bar in controlsPlugin.BarControls)
            {
                switch (bar.Name.ToLowerInvariant())
                {
                    case VOLUME_COMMAND_VOLUMEBARCONTROL:
                        return bar;
                }
            }
            return null;
        }

        public Siemens.OptiClient.Common.Commands.Command GetVideoStreamingCommand()
        {
            return null;
        }

        public bool IsVideoStreamingChecked()
        {
            bool value = false;
            return value;
        }

        public bool IsVideoStreamingAvailable()
        {
            bool value = false;

            return value;
        }

        public void VideoStreaming()
        {

        }

        public void DisableVideoCall()
        { 
      
        }

        public void VideoChangeLayout()
        {
        }

        public bool IsVideoChangeLayoutChecked()
        {
            bool value = false;

            return value;
        }

        public bool IsFullScreen()
        {
            return false;
        }

        public bool IsVideoChangeLayoutAvailable()
        {
            bool value = false;

            return value;
        }

        public Siemens.OptiClient.Common.Commands.Command GetMuteCommand()
        {
            return null;
        }

        public Siemens.OptiClient.Common.Commands.Command GetVoiceRecordingCommand()
        {
            return null;
        }

        public bool IsVoiceRecordingChecked()
        {
            bool value = false;

            return value;
        }

        public bool IsVoiceRecordingAvailable()
        {
            bool value = false;

            return value;
        }

        public void VoiceRecording()
        {
        }

        public bool IsMuteChecked()
        {
            bool value = false;

            return value;
        }

        public bool IsMuteEnabled()
        {
            bool value = false;

            return value;
        }

        public void Mute()
        {
        }

        public void SecondSet()
        { 
         
        }

        public bool IsSecondSetAvailable()
        {
            bool value = false;
            return value;   
        }
      
        public bool IsSecondSetEnabled()
        {
            bool value = false;

            return value;
        }

        public bool IsSecondSetChecked()
        {
            bool value = false;

            return value;
        }

        public Siemens.OptiClient.Common.Commands.Command GetSecondSetCommand()
        {
            return null;
        }
        
        /// <summary>
        /// Queries the simultaneous ring servce provider for the capability to answer one more call.
        /// </summary>
        /// <returns>True if it is possible to handle one more call.</returns>
        public bool CanHandleOneMoreCall()
        {
            // Without a registered provider the answer is false, so a missing provider reads the
            // same as having no spare capacity.
            ISimultaneousRingServiceProvider serviceProvider = querySimultaneousRingServiceProvider();
            if (serviceProvider != null)
            {
                return serviceProvider.CanHandleOneMoreCall();
            }
            return false;
        }

        /// <summary>
        /// Instructs the simultaneous ring service provider to activate auto accept hanling for the next call.
        /// </summary>
        public void AutoAcceptNextCall()
        {
            // If no provider implements the interface, the request is dropped without notice.
            ISimultaneousRingServiceProvider serviceProvider = querySimultaneousRingServiceProvider();
            if (serviceProvider != null)
            {
                serviceProvider.AutoAcceptNextCall();
            }
        }
    }
}
