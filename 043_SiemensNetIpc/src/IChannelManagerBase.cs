namespace Siemens.Net.Ipc
{

    public interface IChannelManagerBase
    {
        /// <summary>
        /// This method is called by the IPC Server as the very last step
        /// of its initialization. Allow the instance to intialize additional stuff
        /// after the IPC Server is completely running.
        /// </summary>
        void Initialize();

        /// <summary>
        /// This method is called by the IPC layer when the IPC communication is going to be shut down.
        /// </summary>
        void Stop();

        /// <summary>
        /// Use this method when you need to get the Stop() method called again,
        /// for example if the Parameter Manager needs to be killed first because it
        /// implements a timer.
        /// 
        /// Note that in this case you _need_ to call Stop() again after you are done,
        /// as otherwise the ServerManager will never terminate.
        /// </summary>
        void WakeUp();

        /// <summary>
        /// param identifies the channel to remove. PipeManagerBiDirectionClient passes the pipe's
        /// native handle.
        /// </summary>
        void RemoveServerChannel(object param);

    }
}
