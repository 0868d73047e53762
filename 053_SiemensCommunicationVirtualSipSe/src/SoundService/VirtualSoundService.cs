/*
 * Forwards the sound service's actions to the softphone. Each sound command invocation and each
 * play or delete of a voice recording becomes a task run with this service as its listener. The
 * outcome of every such task is only logged, and no state is kept here.
 */
using System;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SoundService;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    /// <summary>
    /// The sound service of a client on a virtual desktop: its commands and the voice recordings
    /// are carried out by the softphone, on the machine the sound devices are on.
    /// </summary>
    public class VirtualSoundService : Siemens.OptiClient.SoundService.SoundService, TaskExecutionListener
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        public VirtualSoundService(Provider provider)
            : base(provider, true, true, true, true, true, true, true, true, true, true)
        {
            // Every command the base offers when this constructor runs is hooked up; commands
            // added later are not.
            foreach (SoundCommand command in SoundCommands)
                command.Invoked += SoundCommand_Invoked;
        }

        private void SoundCommand_Invoked(object sender, InvokedEventArgs e)
        {
            // Only the invoked command's Id is sent; the sender is cast to Command to read it.
            new InvokeSoundCommandTask(((Command)sender).Id, this).runAfterDelay();
        }

        /// <summary>
        /// Returns once the task is started, without waiting for the playback or its result.
        /// </summary>
        public override void PlayVoiceRecording(string sFilename)
        {
            new PlayVoiceRecordingTask(sFilename, this).runAfterDelay();
        }

        public override void DeleteVoiceRecording(string sFilename)
        {
            new DeleteVoiceRecordingTask(sFilename, this).runAfterDelay();
        }

        public void onExecutionFailed(Exception e)
        {
            log.Error("onExecutionFailed", e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.Warn("onExecutionStopped, attempts=" + attempts);
        }

        /// <summary>
        /// Success carries no data this service uses; the result is only written to the debug log.
        /// </summary>
        public void onExecutionSucceeded(object result)
        {
            log.Debug("onExecutionSucceeded, result=" + result);
        }
    }
}
