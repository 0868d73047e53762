namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// Actions the DLC reports when changes are complete.
    /// </summary>
    public enum ActionTypes
    {
    }

    /// <summary>
    /// Errors the DLC reports.
    /// </summary>
    public enum ErrorTypes
    {
    }

    /// <summary>
    /// Mobility changes the DLC reports.
    /// </summary>
    public enum MobilityEventTypes
    {
    }

    /// <summary>
    /// Answers of the deployment server.
    /// </summary>
    public static class Response
    {
        /// <summary>
        /// Mobility status given by the server.
        /// </summary>
        public enum MobilityStati
        {
        }
    }

    public delegate void ActionEventHandler(ActionTypes actionType);

    public delegate void ClientErrorEventHandler(ErrorTypes errorType);

    public delegate void MobilityEventHandler(MobilityEventTypes mobilityEvent, string sData, Response.MobilityStati mobilityStatus);
}
