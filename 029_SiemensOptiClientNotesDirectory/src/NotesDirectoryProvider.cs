/*
 * Directory provider that turns each enabled Notes database configuration into a
 * NotesDirectoryService when constructed, hands those services out through GetServices, and
 * disposes them on Stopp. Services report failures through ReportServiceException, which builds a
 * localized message by exception type and posts it to InfoItems once per distinct text. Start
 * marks the provider connected, calls the base and posts a status item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;

namespace Siemens.OptiClient.NotesDirectory
{
	[Parameter(typeof(NotesDirectoryParameters))]
	[NotesDirectoryDescription()]
	public class NotesDirectoryProvider :  Provider
	{
        /// <summary>
        /// Localized labels from which ReportServiceException assembles its messages.
        /// </summary>
        private static string NotesExceptionInfoText =
            Lng.GetString("NotesDirectoryProvider", "exception.info", "Access to Lotus Notes failed.");

        private static string ConfigNameInfoText =
            Lng.GetString("NotesDirectoryProvider", "config.name", "Configuration name:");

        private static string ErrViewInfoText =
            Lng.GetString("NotesDirectoryProvider", "error.view", "Error with the access on the view:");

        private static string ErrDbInfoText =
            Lng.GetString("NotesDirectoryProvider", "error.db", "Error with the access on the database:");

        private static string NotesErrMsgInfoText =
            Lng.GetString("NotesDirectoryProvider", "notes.errmsg", "Notes error message:");

        private static string NotesErrCodeInfoText =
            Lng.GetString("NotesDirectoryProvider", "notes.errcode", "Notes error code:");

        private static string ViewHintInfoText =
            Lng.GetString("NotesDirectoryProvider", "hint.view", "Please check that the configured view exists and can be accessed.");

        private static string DbHintInfoText =
            Lng.GetString("NotesDirectoryProvider", "hint.db", "Please check that the configured database exists and can be accessed.");

        private static string ErrMsgInfoText =
            Lng.GetString("NotesDirectoryProvider", "error.msg", "Error message:");

        private static string OnSrvInfoText =
            Lng.GetString("NotesDirectoryProvider", "on.server", "on server:");

        private static string LocalInfoText =
            Lng.GetString("NotesDirectoryProvider", "local", "local");

		private NotesDirectoryParameters parameters;
        /// <summary>
        /// One service per enabled database, built once from the parameters in the constructor;
        /// later edits do not change this list.
        /// </summary>
        private System.Collections.Generic.List<NotesDirectoryService> _services = new System.Collections.Generic.List<NotesDirectoryService>();
        /// <summary>
        /// Message texts already posted; Stopp does not clear it, so a repeated failure is shown
        /// once for the provider's lifetime.
        /// </summary>
        private System.Collections.Generic.List<string> _reportedExceptions = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Disabled entries get no service at all, so three entries with one disabled yield two
        /// services.
        /// </summary>
        public NotesDirectoryProvider(NotesDirectoryParameters param) : base(param)
		{
			parameters = param;
            foreach (paramNotesDirectory serviceParameters in param.NotesServices)
            {
                if (serviceParameters.serviceEnabled)
                    _services.Add(new NotesDirectoryService(this, serviceParameters));
            }
		}
		
		public override IEnumerable<Service> GetServices()
		{
		    foreach (Service service in _services)
		    {
		        yield return service;
		    }
		}
		
		public NotesDirectoryParameters Parameters
		{
		    get { return parameters; }
		}
		
		public override void Start()
		{
			T.W("Starting provider");
			IsConnected = true;
			
			base.Start();
			
			InfoItems.Add("NotesDirectoryProvider", ComponentInfo.ComponentStates.Ok, "NotesDirectoryProvider is started");
			T.W("Provider started");
		}
		
		/// <summary>
		/// Disposes every service, then calls the static DisposeSession once for the class as a
		/// whole. After the list is cleared GetServices yields nothing, and only the constructor
		/// fills it, so starting this instance again gives it no services.
		/// </summary>
		public override void Stopp()
		{
            T.W("Stopping provider");
            
			foreach (NotesDirectoryService service in _services)
			{
			    service.Dispose();
			}
			NotesDirectoryService.DisposeSession();
			
			_services.Clear();
			base.Stopp();
			InfoItems.Add("NotesDirectoryProvider", ComponentInfo.ComponentStates.Ok, "NotesDirectoryProvider is stopped");
            T.W("Provider stopped");
		}

		/// <summary>
		/// Takes the failing service for its display name. The lock covers building the text and
		/// the check-then-add on _reportedExceptions, so concurrent reports of the same failure
		/// cannot both be posted. Types are tested from the view and database errors to the general
		/// NotesException and then anything else, and the handled flag lets only the first matching
		/// branch build the text.
		/// </summary>
		internal void ReportServiceException(Exception e, NotesDirectoryService sourceService)
		{
            lock (_reportedExceptions)
            {
                bool handled = false;
                string info = "";
                
                if (!handled && (e is Dalvoro.LotusNotes.Directory.GetViewFolderNotesException))
                {
                    Dalvoro.LotusNotes.Directory.GetViewFolderNotesException ex = (Dalvoro.LotusNotes.Directory.GetViewFolderNotesException)e;
                    
                    handled = true;
                    info = string.Format("{0} {1}\n", ConfigNameInfoText, sourceService.DisplayName);
                    info += string.Format("{0} {1}\n", ErrViewInfoText, ex.ViewName);
                    info += string.Format("{0} {1}\n", NotesErrMsgInfoText, ex.Message);
                    // X8 prints the status as eight zero-padded uppercase hex digits, e.g. 0x1A3
                    // becomes 000001A3.
                    info += string.Format("{0} {1:X8}\n\n", NotesErrCodeInfoText, ex.LnStatus);
                    info += ViewHintInfoText + "\n";
                    info += " ";
                }

                if (!handled && (e is Dalvoro.LotusNotes.Directory.GetDatabaseNotesException))
                {
                    Dalvoro.LotusNotes.Directory.GetDatabaseNotesException ex = (Dalvoro.LotusNotes.Directory.GetDatabaseNotesException)e;
                    
                    handled = true;
                    // An empty DominoServer is shown as LocalInfoText.
                    string serverName = (ex.DominoServer == "") ? LocalInfoText : ex.DominoServer;
                    info = string.Format("{0} {1}\n", ConfigNameInfoText, sourceService.DisplayName);
                    // Puts the database path and the on-server label with the server name on their
                    // own indented lines below the error label.
                    info += string.Format("{0}\n {1}\n {2} {3}\n", ErrDbInfoText, ex.DatabasePath, OnSrvInfoText, serverName);
                    info += string.Format("{0} {1}\n", NotesErrMsgInfoText, ex.Message);
                    info += string.Format("{0} {1:X8}\n\n", NotesErrCodeInfoText, ex.LnStatus);
                    info += DbHintInfoText + "\n";
                    info += " ";
                }

                if (!handled && (e is Dalvoro.LotusNotes.Directory.NotesException))
                {
                    handled = true;
                    Dalvoro.LotusNotes.Directory.NotesException ex = (Dalvoro.LotusNotes.Directory.NotesException)e;
                    info = string.Format("{0} {1}\n", ConfigNameInfoText, sourceService.DisplayName);
                    info += string.Format("{0} {1}\n", NotesErrMsgInfoText, ex.Message);
                    info += string.Format("{0} {1:X8}\n", NotesErrCodeInfoText, ex.LnStatus);
                }
                
                // Any other exception gets only the configuration name and its Message.
                if (!handled)
                {
                    info = string.Format("{0} {1}\n", ConfigNameInfoText, sourceService.DisplayName);
                    info += string.Format("{0} {1}\n", ErrMsgInfoText, e.Message);
                }
                
                // Deduplication uses the full text, which includes the configuration name, so the
                // same error from two databases posts two items; each item gets a fresh Guid as
                // its key, unlike the fixed key used by Start and Stopp.
                if (!_reportedExceptions.Contains(info))
                {
                    _reportedExceptions.Add(info);
                    InfoItems.Add(Guid.NewGuid().ToString(), ComponentInfo.ComponentStates.Error, NotesExceptionInfoText, info);
                }
            }
		}
	}
}
