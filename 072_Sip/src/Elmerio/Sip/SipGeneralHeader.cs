/*
 * Holds a SIP header's name, value and parameters, set once by the constructor and exposed through
 * get-only properties.
 */
#region Using Directives

using System;

#endregion

namespace Elmerio.Sip
{

    /// <summary>
    /// MarshalByRefObject lets code in another application domain use an instance through a proxy.
    /// </summary>
    public class SipGeneralHeader : MarshalByRefObject, IDisposable
    {

        protected SipGeneralParameter[] _params;
        protected string _name;
        protected string _value;

        public SipGeneralHeader(string name, string value, params SipGeneralParameter[] @params)
        {
            // An array passed directly is stored as given, so later changes to it show through
            // Params.
            this._params = @params;
            this._name = name;
            this._value = value;
        }

        private void DisposeFinalizer()
        {
        }

        public string Name
        { get { return this._name; } }

        public string @Value
        { get { return this._value; } }

        public SipGeneralParameter[] Params
        { get { return this._params; } }

        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only on an explicit Dispose call, not during finalization.
            if (disposing == true)
                this.DisposeFinalizer();
        }

        public void Dispose()
        {
            // Do not change this code, put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
