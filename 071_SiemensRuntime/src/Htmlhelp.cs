using System;
namespace Siemens.Runtime
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// contains private static members to handle the HTML-Help WIN32 API
    /// to show help and a component help file
    /// </summary>
    public sealed class Htmlhelp
    {
        private const int HH_DISPLAY_TOPIC = 0x0000;
        private const int HH_HELP_CONTEXT = 0x000F;

        /// <summary>
        /// imports and reference the winapi HtmlHelpW function of hhctrl.ocx
        /// </summary>
        /// <param name="hwnd">Window handle</param>
        /// <param name="HelpFile">HLP-Filename</param>
        /// <param name="Command">specifies the action of html help</param>
        /// <param name="TopicId">specifies the helpfile subtopic</param>
        /// <returns>0 if succeeded, -1 if error occured, the handle of a HTML-Help window, if the function returns a window handle</returns>
        [DllImport("hhctrl.ocx", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr HtmlHelpW(IntPtr hwnd, string HelpFile, int Command, int TopicID);

        /// <summary>
        /// imports and references the WIN32 API GetDesktopWindow function of user32.dll
        /// </summary>
        /// <returns>Desktop window handle</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// initialize as private class to prevent instancing
        /// </summary>
        Htmlhelp() { }

        /// <summary>
        /// sets the component HTML-Help file
        /// </summary>
        public static string HelpFileName
        {
            set
            {
                m_sHelpFileName = value;
                // Assigning null throws here on string concatenation only when tracing is off;
                // ShowHelp later throws on a null name either way.
                if (Siemens.Diagnostics.Trace.Active) T.W("Htmlhelp - HelpFilename: " + m_sHelpFileName);
            }
            get { return m_sHelpFileName; }
        }

        /// <summary>
        /// void HTML-Help form which contains a specified 
        /// HelpContextId represented by and uint
        /// </summary>
        /// <param name="iContextId">HelpContextId which points to a .htm/.html within a component help file</param>
        public static IntPtr ShowContextIdHelp(Int32 iContextId)
        {
            return ShowHelp(GetDesktopWindow(), HH_HELP_CONTEXT, iContextId);
        }

        /// <summary>
        /// void HTML-Help form which contains a specified 
        /// HelpContextId represented by and uint
        /// </summary>
        /// <param name="hWnd">Parent window handle</param>
        /// <param name="iContextId">HelpContextId which points to a .htm/.html within a component help file</param>
        /// <returns>IntPtr, which contains the HtmlHelp Window Handle integer</returns>
        public static IntPtr ShowContextIdHelp(IntPtr hWnd, Int32 iContextId)
        {
            return ShowHelp(hWnd, HH_HELP_CONTEXT, iContextId);
        }

        /// <summary>
        /// private method to call the HTML-Help WIN32 API with parameters
        /// </summary>
        /// <param name="iData">Either help context id or help context name</param>
        /// <param name="iCommand">HtmlHelp command, that will specify the acion of the HTML-Help</param>
        private static IntPtr ShowHelp(IntPtr hWnd, Int32 iCommand, Int32 iData)
        {
            IntPtr iResult;        // result of the Win32API
            if (m_sHelpFileName.Length > 0)
            {
                try
                {
                    // A context id of zero is sent as HH_DISPLAY_TOPIC, which opens the file's
                    // default page instead of a context lookup.
                    if (iData == 0) iCommand = 0x0000;
                    if (Siemens.Diagnostics.Trace.Active) T.W("Htmlhelp - ShowHelp(" + iData.ToString() + ")");
                    iResult = HtmlHelpW(
                      hWnd,
                      m_sHelpFileName,
                      iCommand,
                      iData
                    );
                }
                catch
                {
                    // Any exception from the native call, including a missing hhctrl.ocx, is
                    // replaced by a generic exception without the inner cause.
                    throw new Exception("Error on HtmlHelp call.");
                }
                // A zero handle means the viewer did not open, either for the whole file or for
                // the requested context id.
                if (iResult == IntPtr.Zero)
                {
                    // Testing against HH_DISPLAY_TOPIC stops the retry from recursing again once
                    // the call with id zero also fails.
                    if (iCommand == 0x0000)
                    {
                        if (Siemens.Diagnostics.Trace.Active) T.W("HtmlHelp Viewer NOT OPENED!");
                    }
                    else
                    {
                        if (Siemens.Diagnostics.Trace.Active) T.W("Help file seems that it doesn't have the ContextId: " + iData.ToString());
                        if (Siemens.Diagnostics.Trace.Active) T.W("Trying to open the HtmlHelp Viewer without contextId.");
                        // Retrying with id zero switches the command to HH_DISPLAY_TOPIC, so the
                        // start page opens; the result of this retry is discarded and the original
                        // zero handle is returned.
                        ShowHelp(hWnd, iCommand, 0);
                    }
                }

                return iResult;
            }

            // An empty help file name is treated as a caller error and never reaches the native
            // call.
            throw new Exception("Html help filename should not be empty.");
        }

        #region internal variables

        /// <summary>
        /// Starts empty, so ShowHelp throws until HelpFileName has been assigned.
        /// </summary>
        static string m_sHelpFileName = "";

        #endregion
    }
}
