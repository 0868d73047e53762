/*
 * Looks up a contact for a caller and reports the answer later through an
 * _IContactsAndGroupsCallback. The constructor searches the contact manager's groups at once and
 * keeps the first match. A one-shot two-second timer then marks the operation completed and
 * succeeded and calls OnLookup with the manager, the match (or null) and this object. The same
 * object is its own COM connection point, handing out subscription cookies from a counter shared
 * by every instance.
 */
using System;
using System.Runtime.InteropServices;                            // For ComVisible
using System.Runtime.InteropServices.ComTypes;                   // For IConnectionPointContainer and IEnumConnectionPoints
using System.Collections.Generic;                               // For dictionary


using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;
using UCCollaborationLib;
using olkContactCardLibrary;
using log4net;

namespace fenlaVik
{
    [ComVisible(true)]
    public class AsyncOpenscape : AsynchronousOperation, IConnectionPointContainer, IConnectionPoint
    {
        private static readonly ILog log = LogManager.GetLogger("AsyncOpenscape");
        /// <summary>
        /// Held as a plain object and cast to _IContactsAndGroupsCallback only when the timer
        /// fires.
        /// </summary>
        private object _callback;
       
        /// <summary>
        /// Die im HRESULT verwedneten Fehlercodes
        /// </summary>
        private enum HRESULT : long
        {
            /// <summary>
            /// The underlying type is long because 0x80070057 and 0x8007000E exceed int's maximum
            /// of 0x7FFFFFFF.
            /// </summary>
            S_FALSE = 0x0001,
            S_OK = 0x0000,
            E_INVALIDARG = 0x80070057,
            E_OUTOFMEMORY = 0x8007000E,
        }

        public AsyncOpenscape()
        {

            log.Debug("AsyncOpenscape");

        }

        System.Timers.Timer exetutionTimer;
        private ContactManagerOpenScape _contactManager;
        private object _result;

        /// <summary>
        /// The timer is only created when a callback is given. The contact search still runs
        /// without one, but nothing reports its result.
        /// </summary>
        public AsyncOpenscape(object _contactsAndGroupsCallback, ContactManagerOpenScape contactMgn, string lookupString)
        {
            log.Debug("AsyncOpenscape with parameters");
            _callback = _contactsAndGroupsCallback;
            _contactManager = contactMgn;

            if (_callback != null && exetutionTimer==null)
            {
                exetutionTimer = new System.Timers.Timer(2000);  //IMPORTANT!! This is needed so the lookup call finishes and is completed
                //when starting the app because the timer is still null an null localresult is called from outlook!!!
                //Also if done this way the lookup is done within a second.

                // Hook up the Elapsed event for the timer. 
                exetutionTimer.Elapsed += new System.Timers.ElapsedEventHandler(executionTimer_Elapsed);
                // With AutoReset false the timer fires a single time, so OnLookup is raised once
                // per operation.
                exetutionTimer.AutoReset = false;
                exetutionTimer.Enabled = true;
            }

            //Attempt to do a search here since we will need a contact
            if (contactMgn != null)
            {
                Contact con = null;

                // Stops at the first group whose TryGetContact reports a match for lookupString.
                // If no group matches, _result stays null.
                foreach (GroupOpenscape group in _contactManager.Groups)
                {
                    if (group.TryGetContact(lookupString, out con))
                    {
                        log.Debug("The contact was found");
                        break;
                    }
                    
                }
                // With no match, OnLookup later receives null as the lookup result.
                if(null!=con)
                {
                    _result = (object)(Contact)con;
                }
            }
        }   

        /// <summary>
        /// Static, so cookies keep rising across all AsyncOpenscape instances: the first Advise in
        /// the process gets 201, the next 202.
        /// </summary>
        private static int myCookie = 201;

        /// <summary>
        /// Runs on a thread-pool thread about two seconds after construction, not on the
        /// constructing thread.
        /// </summary>
        private void executionTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            

                // Stop the timer
                exetutionTimer.Enabled = false;
                try
                {
                    // If the stored callback does not implement _IContactsAndGroupsCallback, the
                    // cast yields null. The OnLookup call then throws, and the catch below logs
                    // it.
                    _IContactsAndGroupsCallback callMethod = _callback as _IContactsAndGroupsCallback;
                    // Both flags are set before OnLookup so that the callback sees a completed,
                    // successful operation when it queries this object.
                    _isCompleted = true;
                    _isSucceeded = true;
                    callMethod.OnLookup(_contactManager, _result, this);
                    log.Debug("OnLookup: Execution done");
                }
                catch (Exception ex)
                {
                    log.Debug("Error within timer elapsed method", ex );
                }

        }

        #region AsynchronousOperation Members

        /// <summary>
        /// AsyncState and DiagnosticCode always report 0, whatever state or outcome the lookup had.
        /// </summary>
        public object AsyncState
        {
            get { return 0; }
        }

        public void CancelOperation()
        {
            throw new NotImplementedException();
        }

        public int DiagnosticCode
        {
            get { return 0; }
        }

        public bool IsCancelable
        {
            get { return true; }
        }

        bool _isCompleted = false;
        public bool IsCompleted
        {
            get
            { return _isCompleted; }
            set { _isCompleted = value; }
        }

        bool _isSucceeded = false;
        public bool IsSucceeded
        {
            get
            { return _isSucceeded; }
            set { _isSucceeded = value; }
        }
        int _statuscode = 0;
        /// <summary>
        /// Each read of StatusCode is logged. The value stays 0 unless a caller sets it.
        /// </summary>
        public int StatusCode
        {
            get
            {
                log.Debug("StatusCode");
                return _statuscode;
            }
            set { _statuscode = value; }
        }



        public void CallbackMethod(IAsyncResult ar)
        {
            log.Debug("Call back");
            //Added to implement _IConversationManagerCallbackInCallbackMethod callback interface method.
        }



        #endregion

        #region IConnectionPointContainer & IConnectionPoint Members

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The riid is not inspected: any requested interface gets this object as its single
        /// connection point.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

 
        /// <summary>
        /// pUnkSink is not retained here. The caller only receives the next cookie from the shared
        /// counter.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
