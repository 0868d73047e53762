namespace contactcard.remote
{
    /// <summary>
    /// Where the contact card's remoting endpoint listens: kept in remoteconfiguration.xml.
    /// </summary>
    public class settings
    {
        /// <summary>
        /// Host name of the endpoint.
        /// </summary>
        public string server;

        /// <summary>
        /// TCP port of the endpoint.
        /// </summary>
        public string port;
    }
}
