/*
 * Acts as a ping watchdog. Each SendPingRequest is answered with a SendPingReply and resets a
 * missed-ping counter, while a timer raises that counter every ten seconds after a thirty-second
 * start delay. If the counter has already reached three when the timer fires, the SIP service
 * provider is uninitialized and the process exits. The timer is armed only when a per-user
 * registry value reads 0.
 */
#pragma warning disable 1591
namespace Elmerio.Softphone.RecoveryManager
{
    using System;
    using Exception = System.Exception;
    using System.Threading;
    using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.Diagnostics.Logging;
    using Elmerio.Softphone.SipServiceProvider;
    using Siemens.Runtime;

    [System.CLSCompliant(false)]
    public class SendPingRequestProcessor : RecoveryManagerRequestProcessor
    {
        protected static new ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        Timer _restartAllTimer;
        /// <summary>
        /// With no pings arriving, the ticks at 30, 40 and 50 seconds raise this to 1, 2 and 3, and
        /// the tick at 60 seconds shuts down; any ping in between sets it back to 0.
        /// </summary>
        int pingsPending;

        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(SendPingRequest), new SendPingRequestProcessor());
        }

        public SendPingRequestProcessor()
        {
            // A timer built from a callback alone does not fire until Change arms it further down.
            _restartAllTimer = new Timer((e) =>
            {
                if (pingsPending >= 3)
                {
                    log.Debug("Three consecutive pings were not received - will uninitialize");

                    if (_restartAllTimer != null)
                    {
                        // Stopping the timer first keeps further ticks from firing while the
                        // provider is being uninitialized.
                        _restartAllTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                    Softphone.Instance.SipServiceProvider.UnInitialize();

                    log.Debug("Uninitialized. Exiting current process.");
                    System.Environment.Exit(0);
                }
                pingsPending++;
            });

            var pingCancelled = Siemens.Runtime.Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.HKCU, @"Software\Siemens\openScape", "VDIPingCancelled", 0, false);

            // Any non-zero value leaves the timer unarmed, so the watchdog never shuts the process
            // down.
            if (pingCancelled == 0)
            {
                _restartAllTimer.Change(30000, 10000);
            }
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        public override void ProcessRequest()
        {
            SendPingRequest saveList = requestToProcess as SendPingRequest;

            if (saveList != null)
            {
                var resp = new SendPingReply();
                resp.correlationId = saveList.correlationId;
                responseMessage.Item = resp;
                // Answering a ping is what keeps the watchdog from reaching three.
                pingsPending = 0;
            }
            else
            {
                throw new Exception("There is no vaild request to process");
            }
        }
    }
}
