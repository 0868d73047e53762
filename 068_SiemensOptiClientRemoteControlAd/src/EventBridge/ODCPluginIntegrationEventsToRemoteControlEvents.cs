/*
 * Turns configuration-change notifications from the plugin-integration service into
 * ConfigurationEvent messages, which it publishes through the base class's publishEvent. The
 * constructor subscribes to SettingsChanged once. Each notification reads the configuration again
 * through OdcHelper. A notification that is not a reply to a PUT carries the plugin's serialised
 * configuration, and a reply carries only whether the PUT succeeded. Exceptions on either path go
 * to Failure.DoException instead of propagating.
 */
using System;
using Siemens.OptiClient.RemoteControlObjects;
using Elmerio.Symphonia.Services.PluginIntegration;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.Diagnostics;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter.EventBridge
{
    class ODCPluginIntegrationEventsToRemoteControlEvents : AbstractEventToRemoteControlEventBridge
    {
        public ODCPluginIntegrationEventsToRemoteControlEvents()
            : base()
        {
            try
            {
                IOutlookConfiguration outlookConfiguration = Siemens.OptiClient.RemoteControlAdapter.Utils.OdcHelper.queryOutlookConfiguration();
                // When no configuration is available, the handler is never attached, so this
                // instance publishes no events at all.
                if (outlookConfiguration != null)
                {
                    outlookConfiguration.SettingsChanged +=
                        new EventHandler<Elmerio.Symphonia.Services.PluginIntegration.PutArgs>(OutlookConfiguration_SettingsChanged);
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void OutlookConfiguration_SettingsChanged(object sender, Elmerio.Symphonia.Services.PluginIntegration.PutArgs e)
        {
            try
            {
                IOutlookConfiguration outlookConfiguration = Siemens.OptiClient.RemoteControlAdapter.Utils.OdcHelper.queryOutlookConfiguration();

                // The configuration is queried again on every change instead of being taken from
                // sender; without one there is nothing to serialise, so nothing is published.
                if (outlookConfiguration == null)
                    return;

                ConfigurationEvent ev = new ConfigurationEvent();
                // This is not a PUT reply, so the current settings are serialised with
                // ToRemoteAdapterString for each affected plugin.
                if (!e.replyingToPUT)
                {
                    // A Lotus Notes feature pack installation reports only the Notes plugin. Any
                    // other installation reports two Outlook plugins: the calendar event is
                    // published right away, and the fusion event is published by the shared
                    // publishEvent call after the branches.
                    if (Runtime.Application.InstallationType.Equals(Runtime.Application.TypeOfInstallation.LOTUS_NOTES_FEATURE_PACK))
                    {
                        ev = new ConfigurationEvent();
                        ev.pluginName = "NotesFusionPlugin";
                        ev.pluginConfiguration = outlookConfiguration.ToRemoteAdapterString(PluginName.NotesFusionPlugin);
                    }
                    else
                    {
                        ev.pluginName = "OutlookCalendarPlugin";
                        ev.pluginConfiguration = outlookConfiguration.ToRemoteAdapterString(PluginName.OutlookCalendarPlugin);
                        publishEvent(ev);
                        ev = new Siemens.OptiClient.RemoteControlObjects.ConfigurationEvent();
                        ev.pluginName = "OutlookFusionPlugin";
                        ev.pluginConfiguration = outlookConfiguration.ToRemoteAdapterString(PluginName.OutlookFusionPlugin);
                    }

                }
                else
                {
                   
                    // A PUT reply maps the enum value to the matching plugin-name string and
                    // copies the reply flags, leaving pluginConfiguration unset. A plugin name
                    // outside these three cases still publishes the event, with only its default
                    // field values.
                    switch (e.pluginName)
                    {
                        case (Elmerio.Symphonia.Services.PluginIntegration.PluginName.OutlookCalendarPlugin):
                            ev.pluginName = "OutlookCalendarPlugin";
                            ev.replyingToPUT = e.replyingToPUT;
                            ev.putSucceeded = e.putSucceeded;
                            break;
                        case (Elmerio.Symphonia.Services.PluginIntegration.PluginName.OutlookFusionPlugin):
                            ev.pluginName = "OutlookFusionPlugin";
                            ev.replyingToPUT = e.replyingToPUT;
                            ev.putSucceeded = e.putSucceeded;
                            break;
                        case (Elmerio.Symphonia.Services.PluginIntegration.PluginName.NotesFusionPlugin):
                            ev.pluginName = "NotesFusionPlugin";
                            ev.replyingToPUT = e.replyingToPUT;
                            ev.putSucceeded = e.putSucceeded;
                            break;
                    }
                
                }
                publishEvent(ev);
                
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
         }
        
        protected override string getServiceIdentifier()
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
  }
