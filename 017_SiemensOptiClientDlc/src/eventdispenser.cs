namespace Siemens.OptiClient.Dlc
{
  #region Required Classes
  using System;
  using System.Runtime.InteropServices;

  #endregion
  /// <summary>
  /// EventDispenser Class                           <para />
  /// This class is for the purpose of notifying the client of events occurring on the DLC <para />
  /// Events occurring are raised as ::indicated within EventRaisers as of the DLC        <para />
  /// Eventually provides arguments which are broken down to ease extraction of data       <para />
  /// 
  /// </summary>
  [ComVisible(false)]
  public class EventDispenser
  {
    /// <summary>
    /// once the DLC receives any data it sets changes and parses data calling this event
    /// </summary>
    public event DataReceivedEventHandler OnDataReceived;

    /// <summary>
    /// Kept apart from OnDataReceived so a subscriber can tell DLS data from data passed in through
    /// Change.
    /// </summary>
    public event DataReceivedEventHandler OnDLSDataReceived;
    

    /// <summary>
    /// Publishes the message if there is a client error!
    /// </summary>
    public event ClientErrorEventHandler ErrorOccurred;

    /// <summary>
    /// any action taken should publish with this
    /// </summary>
    public event ActionEventHandler OnAction;

    public event ListenerEventHandler ListenerReceivedData;

    public event  MobilityEventHandler MobilityEventOccured;
    
    /// <summary>
    /// Holds no state; every raiser reads the current subscriber list when it is called.
    /// </summary>
    public EventDispenser()
    {
    }

    #region ListenerEvent
    /// <summary>
    /// UPNP Request from DLS event handler
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="dlsIpAddr"></param>
    /// <param name="dlsPort"></param>
    public void ListenerEvent(ListenerEvent.EventType eventType, string dlsIpAddr,string dlsPort)
    {
      // With no subscriber the request is dropped; nothing is queued for handlers added later.
      if(ListenerReceivedData != null)
        ListenerReceivedData(new ListenerEvent(eventType, dlsIpAddr,dlsPort));
    }

    #endregion

    #region Action
    /// <summary>
    /// Action is called by producer if changes were complete
    /// </summary>
    /// <param name="actionType"></param>
    public void Action(ActionTypes actionType)
    {
      if(OnAction != null)
        OnAction( actionType );
    }

    #endregion


    /// <summary>
    /// Error is called by producer if occured
    /// </summary>
    /// <param name="errorType"></param>
    public void Error(ErrorTypes errorType)
    {
      if(ErrorOccurred != null)
        ErrorOccurred( errorType );
    }

    #region Change
    /// <summary>
    /// Change is called by producer if occured
    /// </summary>
    /// <param name="actionType"></param>
    /// <param name="configFile"></param>
    public void Change(string configFile ,DataReceivedActionTypes actionType)
    {
      // The event object is built only when someone listens, and configFile is passed through
      // unchecked.
      if(OnDataReceived != null)
        OnDataReceived(new DataReceivedEvent(configFile ,actionType) );
    }

    #endregion

    /// <summary>
    /// Internal, so only code inside this assembly can raise mobility changes, while outside code
    /// may still subscribe.
    /// </summary>
    internal void MobilityChange(MobilityEventTypes MobilityEvent, string sData, Response.MobilityStati mobilityStatus)
    {
      if (MobilityEventOccured != null)
        MobilityEventOccured(MobilityEvent, sData, mobilityStatus);
    }

    /// <summary>
    /// Raised on OnDLSDataReceived rather than OnDataReceived, with no file name and the action
    /// always WRITE_CONFIG_ITEMS, so handlers must not expect a file to read.
    /// </summary>
    internal void DLSDataReceived()
    {
      if (OnDLSDataReceived != null)
        OnDLSDataReceived(new DataReceivedEvent("", DataReceivedActionTypes.WRITE_CONFIG_ITEMS));
    }
  }
}
