/*
 * Defines a dispatch-only COM event interface with a single shutdown callback.
 */
namespace UCCollaborationLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.Expando;

    [ComImport, TypeIdentifier, Guid("8C9B6953-33CC-4A04-9DA4-F71AE79DA0C0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IUCOfficeIntegrationEvents
    {
        /// <summary>
        /// Late-bound callers locate this method through IDispatch by this ID, not by its name.
        /// </summary>
        [DispId(50)]
        void OnShuttingDown();
    }
}
