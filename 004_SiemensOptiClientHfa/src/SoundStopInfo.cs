namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Sound Stop Send-Event Argument Type
    /// </summary>
    public class SoundStopInfo
    {
        /// <summary>
        /// This carries no data; raising the event is the whole message.
        /// </summary>
        public SoundStopInfo() 
        {
        }
    }
}
