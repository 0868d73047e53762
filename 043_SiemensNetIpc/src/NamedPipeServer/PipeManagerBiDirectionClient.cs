/*
 * Runs the client end of a two-pipe link: an outgoing ClientPipeConnection writes to the server's
 * pipe, and a ServerNamedPipeBiDirectionClient on pipeNameReceive receives what the server sends
 * back. Start first launches a thread that blocks until the server connects to that receive pipe,
 * then connects out and sends a CreateClientConnectionRequest naming it. Each half has its own
 * flag, and the external listener hears CONNECTED only while both are up. A shared heartbeat timer
 * pings the outgoing pipe and drops it on failure so Start's loop reconnects, and Stop sends a
 * release request before closing the outgoing pipe.
 */
using Siemens.Net.Ipc.MetaDataObjects;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.Net.Ipc.NamedPipes;
using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;

namespace Siemens.Net.Ipc.NamedPipeServer
{
    public class PipeManagerBiDirectionClient : AbstractPipeManager, IChannelManagerBiDirectionClient, IConnectionStateListener
    {
        private static readonly Siemens.Diagnostics.Logging.ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger("UCIPC");

        /// <summary>
        /// Static, so every instance shares one heartbeat timer. A later instance resets its
        /// interval and moves the Elapsed handler from timerOwner to itself.
        /// </summary>
        private static System.Timers.Timer timer = null;
        /// <summary>
        /// Instance whose handler is currently attached to timer, so the next constructor can
        /// detach exactly that handler before attaching its own.
        /// </summary>
        private static PipeManagerBiDirectionClient timerOwner = null;

        /// <summary>
        /// Pause in milliseconds after each pass of Start's inner connect loop while nothing has
        /// failed.
        /// </summary>
        private const int INITIAL_PIPE_SYNC_DELAY = 500;

        /// <summary>
        /// Pause used instead of INITIAL_PIPE_SYNC_DELAY after a failed pass; it stays in effect
        /// until a new receive pipe is created, which resets the delay.
        /// </summary>
        private const int ERROR_PIPE_SYNC_DELAY = 5000;

        /// <summary>
        /// Extra wait before a connect-out attempt once this Start call has already connected
        /// successfully at least once.
        /// </summary>
        private const int RECONNECT_PIPE_SYNC_DELAY = 5000;

        /// <summary>
        /// Thread blocked in waitingForPipeConnection; it clears this field when it exits, and
        /// Start uses the field to tell whether a receive pipe is still waiting.
        /// </summary>
        private Thread pipeConnectThread;

        /// <summary>
        /// Current receive-side pipe; Start replaces it only after the previous one's listener
        /// reports that it is no longer running.
        /// </summary>
        private ServerNamedPipeBiDirectionClient serverNamedPipeBiDirectionClient;

        /// <summary>
        /// Connection to the server side pipe. 
        /// </summary>
        private ClientPipeConnection sendConnection;

        /// <summary>
        /// Consumer of messages arriving on the receive pipe; when it is null, handleMessage drops
        /// them.
        /// </summary>
        private IMessageListener messageListener;
        /// <summary>
        /// External listener given the combined state computed in correlateServerAndClientState,
        /// not the raw per-pipe events.
        /// </summary>
        private IConnectionStateListener connectionStateLister;

        /// <summary>
        /// Name of the pipe this side listens on; sent to the server in the
        /// CreateClientConnectionRequest so it can connect back.
        /// </summary>
        private string pipeNameReceive;
        /// <summary>
        /// True while the server is connected to the receive pipe; set by OnClientConnected and
        /// cleared on disconnect, heartbeat failure or Start's exit.
        /// </summary>
        private bool serverPipeConnected;
        /// <summary>
        /// True while the outgoing sendConnection is up, as reported through
        /// onConnectionStateChanged.
        /// </summary>
        private bool clientPipeConnected;
        /// <summary>
        /// Last combined state sent to connectionStateLister; it starts false, so the first report
        /// can only be CONNECTED.
        /// </summary>
        private bool correlatedPipeConnectionState;
        /// <summary>
        /// Serializes correlateServerAndClientState, which is entered from the timer thread, the
        /// Start thread and pipe listener threads.
        /// </summary>
        private object connectionObserverLock = new object();

        //Configuration heart beat
        private int heartBeatInitialTimer = 5 * 60 * 1000;
        /// <summary>
        /// Regular ping interval in milliseconds, applied by the first tick; heartBeatInitialTimer
        /// (300000 ms) only sets the delay before that first tick.
        /// </summary>
        private int heartBeatTimer = 3 * 60 * 1000;

        /// <summary>
        /// Per-instance flag that makes the first tick handled by this instance switch the interval
        /// from the initial to the regular value.
        /// </summary>
        bool heartBeatFirstTime = true;
        /// <summary>
        /// Per-instance lock, so ticks handled by this instance do not overlap each other.
        /// </summary>
        private object pipeheartBeatTimerLock = new object();

        /// <summary>
        /// Wires this instance in as its own connection observer and, in reconnect mode, claims the
        /// shared heartbeat timer; the receive pipe and the outgoing connection are not created
        /// until Start runs.
        /// </summary>
        public PipeManagerBiDirectionClient(string pipeName, string pipeNameReceive, IMessageListener listenerToCall, IConnectionStateListener conStateListener) : base(pipeName)
        {
            // Routes the connect notification raised in waitingForPipeConnection into this class's
            // OnClientConnected override.
            serverConnectionObserver = this;
            messageListener = listenerToCall;// Pointer on server side message-listener called by pipe listener threads
            connectionStateLister = conStateListener;

            this.pipeNameReceive = pipeNameReceive;
            // The heartbeat exists only when the base class's ReconnectPipeMode returns true.
            if (ReconnectPipeMode())
            {
                // The first instance creates the shared timer with the initial interval and
                // auto-reset, so it keeps firing until stopped.
                if (timer == null)
                {
                    timer = new System.Timers.Timer(heartBeatInitialTimer);
                    timer.Elapsed += this.onPipeHeartBeatTimerElapsed;
                    timer.AutoReset = true;
                }
                else
                {
                    //Timer started again when a reconnect is done
                    timer.Interval = (double)heartBeatInitialTimer;
                    heartBeatFirstTime = true;
                    // Detaches the previous owner's handler so only one instance pings per tick,
                    // and the new owner starts again from the initial interval.
                    timer.Elapsed -= timerOwner.onPipeHeartBeatTimerElapsed;
                    timer.Elapsed += this.onPipeHeartBeatTimerElapsed;
                }
                timerOwner = this;
                timer.Start();
                log.Debug("Add-in heart beat pipe timer started");
            }
        }

        /// <summary>
        /// On each tick writes "ping" to the outgoing pipe; a write failure marks the server half
        /// down and drops sendConnection, which is the condition Start's inner loop waits on to
        /// reconnect.
        /// </summary>
        private void onPipeHeartBeatTimerElapsed(object source, ElapsedEventArgs e)
        {
            lock (pipeheartBeatTimerLock)
            {
                // Example with the defaults: ticks come 5, 8, 11 minutes after the constructor,
                // because only the first tick switches to heartBeatTimer.
                if (heartBeatFirstTime)
                {
                    timer.Stop();
                    timer.Interval = (double)heartBeatTimer;
                    timer.Start();
                    heartBeatFirstTime = false;
                }
                try
                {
                    log.Debug("PipeHeartBeatTimerElapsed");
                    // With no outgoing connection a tick only does the interval switch, so ticks
                    // during reconnection send nothing.
                    if (sendConnection != null)
                        sendConnection.Write("ping");
                }
                catch (Exception ce)
                {
                    log.Error("Caught an unexpected exception while testing the pipe (pipe must be reopened), details: " + ce.ToString());
                    log.Debug("Pipe will be recreated - pipe heart beat detection");
                    // Clearing serverPipeConnected makes the combined state false, so the listener
                    // hears DISCONNECTED if the pair was up.
                    serverPipeConnected = false;
                    sendConnection = null;
                    correlateServerAndClientState();
                }
            }
        }

        /// <summary>
        /// Connection handling loop, run until listen is false: each pass prunes stale receive
        /// pipes, retries until the outgoing connection exists, then waits up to 1000 ms on Mre
        /// before checking again.
        /// </summary>
        internal override void Start()
        {
            // delay is reset to this value only when a new receive pipe is created, and it is
            // raised to ERROR_PIPE_SYNC_DELAY after any failure.
            int delay = INITIAL_PIPE_SYNC_DELAY;
            // firstCall becomes false only after a successful connect, so retries after a failed
            // first attempt are spaced by delay alone, while reconnects after a success also wait
            // RECONNECT_PIPE_SYNC_DELAY.
            bool firstCall = true;
            try
            {
                log.Info("Connection handling thread started.");
                while (listen)
                {
                    // Keys are copied first because RemoveServerChannel removes entries while this
                    // loop runs.
                    int[] connectedPipes = new int[Pipes.Keys.Count];
                    Pipes.Keys.CopyTo(connectedPipes, 0);
                    if (Pipes.Keys.Count > 2) //We have more pipes than expected -> cleanup all idle pipes
                        log.Info("Try to cleanup outdated instances... Current count: " + Pipes.Keys.Count.ToString());
                    foreach (int iPipe in connectedPipes)
                    {
                        ServerNamedPipeBiDirectionClient serverPipe = (ServerNamedPipeBiDirectionClient)Pipes[iPipe];
                        InterProcessConnectionState iPipeState = InterProcessConnectionState.NotSet;
                        if (serverPipe != null)
                            iPipeState = serverPipe.PipeConnection.GetState();

                        // A pipe counts as idle when its LastAction is more than 5000 ms old and
                        // it is not waiting for a client; e.g. LastAction 6 s ago with state
                        // Reading qualifies, 4 s ago does not.
                        bool time5000MillisecondsElapsed = serverPipe != null && System.DateTime.Now.Subtract(serverPipe.LastAction).TotalMilliseconds > 5000;

                        if ((serverPipe != null) && time5000MillisecondsElapsed &&
                            (iPipeState != InterProcessConnectionState.WaitingForClient))
                        {
                            log.Info("Idle pipe found: " + iPipe);
                            serverPipe.Listen = false;
                            serverPipe.Stop();
                            // Stop(false) clears the pipe's running flag, so the IsRunning wait
                            // further down does not keep polling a pipe that is being shut down.
                            serverPipe.Stop(false);
                            RemoveServerChannel(serverPipe.PipeConnection.NativeHandle);
                        }
                        else
                        {
                            // With no outgoing connection, any receive pipe that is not still
                            // waiting for a client is removed, so the pair is rebuilt from
                            // scratch.
                            if (sendConnection == null && (iPipeState != InterProcessConnectionState.WaitingForClient))
                            {
                                log.Info("Removing pipe: " + iPipe + " state: " + iPipeState);
                                serverPipe.Listen = false;
                                serverPipe.Stop();
                                serverPipe.Stop(false);
                                RemoveServerChannel(serverPipe.PipeConnection.NativeHandle);
                            }
                        }
                    }
                    // Each pass either starts the receive-pipe thread or, once that thread is
                    // waiting, connects out.
                    while (sendConnection == null && listen)
                    {
                        try
                        {
                            // The receive pipe has to be waiting before connecting out, because
                            // the server connects back to it as soon as it reads the
                            // CreateClientConnectionRequest.
                            if (pipeConnectThread == null)
                            {
                                // A new receive pipe is created only while numChannels is below 1.
                                if (numChannels < 1)
                                {
                                    delay = INITIAL_PIPE_SYNC_DELAY;
                                    //test if old communication is finished
                                    if (serverNamedPipeBiDirectionClient != null)
                                    {
                                        log.Info("Waiting for termination of PipeListener Thread.");
                                        // Polls IsRunning every 100 ms, so the previous listener
                                        // has finished before a new pipe with the same name is
                                        // created.
                                        while (serverNamedPipeBiDirectionClient.IsRunning())
                                        {
                                            Thread.Sleep(100);
                                        }
                                        log.Info("PipeListener Thread has terminated.");
                                    }

                                    log.Info("There is no instance available. Create one instance of ServerNamedPipeBiDirectionClient.");
                                    serverNamedPipeBiDirectionClient = new ServerNamedPipeBiDirectionClient(pipeNameReceive, this, this);
                                    try
                                    {
                                        log.Info("Create Pipe Connect Thread and wait for client connection.");
                                        pipeConnectThread = new Thread(waitingForPipeConnection);
                                        pipeConnectThread.IsBackground = true;
                                        pipeConnectThread.Name = "Pipe Connect Thread";
                                        pipeConnectThread.Start();
                                        // numChannels is raised only after the thread has started;
                                        // if starting throws, the count stays as it was and the
                                        // whole manager is stopped.
                                        System.Threading.Interlocked.Increment(ref numChannels);
                                        log.Info("Increment number of channels: " + numChannels);
                                    }
                                    catch (Exception e1)
                                    {
                                        log.Error("Caught an exception while initializing communication layer. Stop work. Details: ", e1);
                                        pipeConnectThread = null;
                                        Stop();
                                    }
                                };
                            }
                            else
                            {
                                log.Info("Server Pipe Connect Thread is active. Try to connect to the server pipe of the client.");
                                try
                                {
                                    if (!firstCall)
                                    {
                                        try
                                        {
                                            Thread.Sleep(RECONNECT_PIPE_SYNC_DELAY);
                                        }
                                        catch (Exception)
                                        {
                                            //IGNORE
                                        }

                                    }

                                    // Connect, the pipe-name message and the CONNECTED call run in
                                    // this order; a throw from any of them lands in the catch
                                    // below, which discards the half-built connection.
                                    sendConnection = new ClientPipeConnection(PipeName, this);
                                    sendConnection.Connect();
                                    sendPipeNameReceive();
                                    // Marks only the outgoing half as up; the combined state turns
                                    // CONNECTED once OnClientConnected has also fired.
                                    onConnectionStateChanged(ConnectionState.CONNECTED);
                                    firstCall = false;
                                }
                                catch (Exception ce)
                                {
                                    log.Error("Error during initial connection to server pipe", ce);
                                    if (sendConnection != null)
                                    {
                                        try
                                        {
                                            sendConnection.Close();
                                            sendConnection.Dispose();
                                        }
                                        catch
                                        {
                                            // IGNORE if not exist
                                        }
                                        sendConnection = null;
                                    }
                                    delay = ERROR_PIPE_SYNC_DELAY;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error("Caught an unexpected exception", e);
                            delay = ERROR_PIPE_SYNC_DELAY;
                        }
                        Thread.Sleep(delay);		//Wait some milliseconds until the OS adapts the server named pipe.
                    }
                    // Stop sets Mre, so this wait ends early instead of running its full 1000 ms
                    // when shutting down.
                    Mre.Reset();
                    Mre.WaitOne(1000, false);   // wait for connect thread to receive connection attempt
                }
            }
            catch (Exception e)
            {
                log.Fatal("Caught an unexpected exception. Unable to await new client connections.", e);
            }
            // On exit the server half is marked down, so the listener hears DISCONNECTED if the
            // pair was up.
            serverPipeConnected = false;
            correlateServerAndClientState();
            log.Info("Connection handling thread stopped.");
        }

        /// <summary>
        /// Order matters: listen is cleared and Mre set so Start's loop ends, the receive pipes are
        /// stopped, the release request is written over sendConnection, and only then is
        /// sendConnection closed, because Write does nothing once it is null.
        /// </summary>
        public override void Stop()
        {
            log.Info("Stop");
            listen = false;
            Mre.Set();
            try
            {
                listen = false;
                int[] keys = new int[Pipes.Keys.Count];
                Pipes.Keys.CopyTo(keys, 0);
                foreach (int iPipe in keys)
                {
                    ServerNamedPipeBiDirectionClient serverPipe = Pipes[iPipe] as ServerNamedPipeBiDirectionClient;
                    if (serverPipe != null)
                    {
                        serverPipe.Listen = false;
                        serverPipe.Stop();
                    }
                    else
                    {
                        log.Error("Unable to stop server named pipe");
                    }
                }

                // StopServerPipe is called once per counted channel, each time with the receive
                // pipe name.
                for (int i = 0; i < numChannels; i++)
                {
                    log.Info("Stop server pipe");
                    StopServerPipe(pipeNameReceive);
                }

                log.Info("Send release server pipe from blocking wait");
                sendReleaseServerPipeFromBlockingWait();

                log.Info("Release the ClientPipeConnection");
                ReleaseClientPipeConnection();

                Pipes.Clear();
                Mre.Close();
                Mre = null;

            }
            catch (Exception e)
            {
                log.Error("Caught an unexpected exception while trying to stop IPC communication.", e);
            }
        }

        /// <summary>
        /// Called on the receive pipe's listener thread; that thread makes no further reads until
        /// this returns.
        /// </summary>
        public void handleMessage(string msg)
        {
            if (messageListener != null)
            {
                messageListener.handleMessage(msg);
            }
        }


        //
        //Private methods
        //

        private void waitingForPipeConnection()
        {

            // Body of the Pipe Connect Thread: blocks until the server connects back to the
            // receive pipe, then starts its listener, reports the connection and registers the
            // pipe in Pipes under its native handle.
            try
            {
                if (serverNamedPipeBiDirectionClient != null)
                {
                    log.Info("######################################################################");
                    log.Info(Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
                    log.Info("######################################################################");
                    serverNamedPipeBiDirectionClient.Connect();
                    log.Info("######################################################################");
                    log.Info(Thread.CurrentThread.Name + " received a new client connection.");
                    log.Info("######################################################################");
                    serverNamedPipeBiDirectionClient.LastAction = System.DateTime.Now;
                    serverNamedPipeBiDirectionClient.Start();
                    // serverConnectionObserver is this instance, so this sets serverPipeConnected
                    // and may report CONNECTED.
                    serverConnectionObserver.OnClientConnected(serverNamedPipeBiDirectionClient);
                    Pipes.Add(serverNamedPipeBiDirectionClient.PipeConnection.NativeHandle, serverNamedPipeBiDirectionClient);
                }
                else
                {
                    log.Info("There is no valid ServerNamedPipeBiDirectionClient instance. Leave Thread.");
                }
            }
            catch (InterProcessIOException ipe)
            {
                try
                {
                    log.Error("Caught InterProcessIOException", ipe);
                    // A pipe I/O failure while waiting stops the whole manager, not just this
                    // pipe; errors during that cleanup are swallowed.
                    RemoveServerChannel(serverNamedPipeBiDirectionClient.PipeConnection.NativeHandle);
                    serverNamedPipeBiDirectionClient.Dispose();
                    Stop();
                }
                catch
                {
                    //IGNORE Exceptionless stop
                }
            }
            catch (Exception e)
            {
                log.Error("Caught an unexpected exception while waiting for client connection, details: ", e);
            }
            finally
            {
                // The field is cleared on every exit path, which lets Start's loop create a new
                // receive pipe later.
                pipeConnectThread = null;
            }
        }

        /// <summary>
        /// Tells the server where to connect back: serializes a MetaDataMsg wrapping a
        /// CreateClientConnectionRequest with pipeNameReceive, the shape ServerNamedPipeBiDirection
        /// parses as a first message; exceptions reach Start's catch, which drops the connection.
        /// </summary>
        private void sendPipeNameReceive()
        {
            CreateClientConnectionRequest CreateClientConnectionRequest = new CreateClientConnectionRequest();
            CreateClientConnectionRequest.correlationId = 1; 				//Not used
            CreateClientConnectionRequest.pipeName = pipeNameReceive;

            MetaDataMsg metaDataMsg = new MetaDataMsg();			        //use wrapper class, because Item class could be everything
            metaDataMsg.Item = CreateClientConnectionRequest;

            //Create XML for transport and transmit
            XmlSerializer mySer = new XmlSerializer(typeof(MetaDataMsg));
            StringWriter writer = new StringWriter();
            mySer.Serialize(writer, metaDataMsg);
            string msg = writer.ToString();

            log.Debug("Writing to pipe: " + PipeName + ": " + msg);
            sendConnection.Write(msg);
        }

        /// <summary>
        /// Sends a ReleaseClientConnectionRequest through Write, which the server answers on the
        /// receive pipe so that pipe's blocked Read returns; failures are only logged, and the
        /// result is false in every case.
        /// </summary>
        private bool sendReleaseServerPipeFromBlockingWait()
        {
            bool testIfRead = false;

            try
            {
                ReleaseClientConnectionRequest request = new ReleaseClientConnectionRequest();

                MetaDataMsg mdMsg = new MetaDataMsg();	                        //use wrapper class, because Item class could be everything
                mdMsg.Item = request;

                //Create XML for transport and transmit
                XmlSerializer mySer = new XmlSerializer(typeof(MetaDataMsg));
                StringWriter writer = new StringWriter();
                mySer.Serialize(writer, mdMsg);
                string msg = writer.ToString();

                log.Debug("Writing to pipe: " + PipeName + ": " + msg);
                Write(msg);
            }
            catch (Exception e)
            {
                log.Error("Caught an unexpected exception while sending the connect-back information, details: ", e);
            }
            return testIfRead;
        }

        /// <summary>
        /// Closes and disposes the outgoing connection if there is one; errors are logged rather
        /// than thrown, so Stop carries on.
        /// </summary>
        private void ReleaseClientPipeConnection()
        {
            try
            {
                if (sendConnection != null)
                {
                    sendConnection.Close();
                    sendConnection.Dispose();
                    sendConnection = null;
                }
            }
            catch (Exception e)
            {
                log.Error("Caught an unexpected exception while releasing the ClientPipeConnection, details: ", e);
            }
        }

        /// <summary>
        /// Drops the message without notice when no outgoing connection exists, e.g. between a
        /// heartbeat failure and the next reconnect.
        /// </summary>
        public void Write(string xmlMsg)
        {
            if (sendConnection != null)
                sendConnection.Write(xmlMsg);
        }

        /// <summary>
        /// Called once the server has connected back to the receive pipe.
        /// </summary>
        public override void OnClientConnected(IChannelWriter channel)
        {
            serverPipeConnected = true;
            correlateServerAndClientState();
        }

        /// <summary>
        /// Losing the receive pipe also tears down the outgoing connection, so Start's loop
        /// rebuilds both halves together.
        /// </summary>
        public override void OnClientDisconnected(IChannelWriter channel)
        {
            serverPipeConnected = false;

            if (sendConnection != null)
            {
                try
                {
                    sendConnection.Close();
                    sendConnection.Dispose();
                }
                catch
                {
                    //IGNORE if connection is already closed
                }
                sendConnection = null;
            }
            correlateServerAndClientState();
        }
        /// <summary>
        /// Any state other than CONNECTED, that is DISCONNECTED or its alias CLOSED, closes and
        /// drops the outgoing connection.
        /// </summary>
        public void onConnectionStateChanged(ConnectionState state) // called by ClientPipeConnection.cs
        {
            if (state == ConnectionState.CONNECTED)
            {
                clientPipeConnected = true;
            }
            else
            {
                if (sendConnection != null)
                {
                    try
                    {
                        sendConnection.Close();
                        sendConnection.Dispose();
                    }
                    catch
                    {
                        //IGNORE if connection is already closed
                    }
                    sendConnection = null;
                }
                clientPipeConnected = false;
            }
            correlateServerAndClientState();
        }

        /// <summary>
        /// Reports only changes of serverPipeConnected AND clientPipeConnected: e.g. server true
        /// and client false gives false, unchanged from false, so nothing is sent; when the client
        /// half turns true the result flips and CONNECTED is sent once.
        /// </summary>
        private void correlateServerAndClientState()
        {
            lock (connectionObserverLock)
            {
                bool actualState = serverPipeConnected && clientPipeConnected;
                if (correlatedPipeConnectionState != actualState)
                {
                    correlatedPipeConnectionState = actualState;
                    if (connectionStateLister != null)
                    {
                        if (correlatedPipeConnectionState)
                        {
                            connectionStateLister.onConnectionStateChanged(ConnectionState.CONNECTED);
                        }
                        else
                        {
                            connectionStateLister.onConnectionStateChanged(ConnectionState.DISCONNECTED);
                        }
                    }
                    else
                    {
                        log.Info("No connection state listener to inform about state change.");
                    }
                }
            }
        }
    }

}
