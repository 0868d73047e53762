/*
 * Declares the COM interface through which an asynchronous operation is observed, imported by GUID
 * and matched to the type-library interface through TypeIdentifier. It exposes six read-only
 * properties (caller state, status and diagnostic codes, and completion, success and cancelability
 * flags) plus CancelOperation. Member order defines the vtable layout of this ComImport interface,
 * and each DispId is given explicitly, running upward from 1610743808.
 */
using System;
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.GuidAttribute("F7EE956B-A713-48D3-AFEF-0A28F37740B3")]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAsynchronousOperation
    {
        System.Object AsyncState
        {
            // UnmanagedType.Struct marshals the value as a VARIANT, so AsyncState can hold any
            // automation-compatible value.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        System.Int32 StatusCode
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            get;
        }
        
        System.Boolean IsCompleted
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            get;
        }
        
        System.Boolean IsSucceeded
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            get;
        }
        
        System.Boolean IsCancelable
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            get;
        }
        
        System.Int32 DiagnosticCode
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)]
            get;
        }
        
        /// <summary>
        /// The only member that acts rather than reports; IsCancelable is the flag exposed
        /// alongside it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        void CancelOperation();
    }

}
