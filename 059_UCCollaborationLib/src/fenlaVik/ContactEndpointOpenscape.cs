/*
 * Represents one contact endpoint to COM clients as a fixed record: the constructor stores a
 * display name, URI, endpoint type and modality flags, and the read-only properties hand them back
 * unchanged. The class also implements the COM connection-point interfaces, but each of those
 * members throws a COMException carrying E_NOTIMPL, so callers can neither find connection points
 * nor register event sinks on it.
 */
namespace fenlaVik
{
    /// <summary>
    /// Makes this public class visible to COM whatever the assembly-level default is.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ContactEndpointOpenscape : UCCollaborationLib.ContactEndpoint, UCCollaborationLib.IContactEndpoint, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // HRESULT returned to COM callers for unsupported members (0x80004001).
        private const int E_NOTIMPL = -2147467263;

        private string _displayName;
        private string _uri;
        private UCCollaborationLib.ModalityTypes _modalityTypes;
        private UCCollaborationLib.ContactEndpointType _type;

        /// <summary>
        /// Stores the arguments as given with no checks, so a null name or URI is later returned as
        /// null.
        /// </summary>
        public ContactEndpointOpenscape(string displayname, string uri, UCCollaborationLib.ContactEndpointType type,
            UCCollaborationLib.ModalityTypes modalityTypes)
        {
            _displayName = displayname;
            _uri = uri;
            _type = type;
            _modalityTypes = modalityTypes;
        }

        public bool CanStart(UCCollaborationLib.ModalityTypes modalityTypes)
        {
            // The argument is not examined, so the result is true for every modality value.
            return true;
        }

        //
        // Property: DisplayName
        //
        public string DisplayName
        {
            get { return _displayName; }
        }
        //
        // Property: Type
        //
        public UCCollaborationLib.ContactEndpointType Type
        {
            get { return _type; }
        }
        //
        // Property: Uri
        //
        public string Uri
        {
            get { return _uri; }
        }

        #region Requirements with UC Suite

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            // The null message leaves only the HRESULT, which COM interop hands back to a COM
            // caller; the out parameter is never assigned because the throw comes first.
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        public void FindConnectionPoint(ref System.Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        /// <summary>
        /// Because this throws, no cookie is ever issued, and Unadvise below has nothing it could
        /// accept.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        public void GetConnectionInterface(out System.Guid pIID)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        public void Unadvise(int dwCookie)
        {
            throw new System.Runtime.InteropServices.COMException(null, E_NOTIMPL);
        }

        #endregion

    }
}
