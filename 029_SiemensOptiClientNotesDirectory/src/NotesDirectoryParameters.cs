/*
 * Settings for the Notes directory provider: the configured databases plus an ini path, a flag for
 * using it, a strong-password flag and a password, all marked for serialization.
 * CreateOptionControls builds two option pages and remembers the database editor while its window
 * exists, so GetDirectoryServiceInfos can report the editor's unsaved list instead of the stored
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.DirectoryService;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// Settings of the Notes directory provider.
	/// </summary>
	public class NotesDirectoryParameters : DirectoryProviderParameter
	{
		/// <summary>
		/// Holds paramNotesDirectory entries, as the CollectionElementType attribute on
		/// NotesServices declares; readonly, so the editor changes its contents rather than
		/// replacing it.
		/// </summary>
		private readonly ArrayList _notesServices = new ArrayList();
		private bool _useCustomNotesIniPath;
        private bool _useStrongPwd;
        private string _notesIniPath = string.Empty;
        private string _pwd = "";
        private NotesDirectoryOptionControl _optionControl;

		#region GUI
		public override Siemens.OptiClient.Serialization.OptionControl[] CreateOptionControls()
		{
			_optionControl = new NotesDirectoryOptionControl(this);
			// Once the editor's window handle is destroyed the reference is cleared, and
			// GetDirectoryServiceInfos falls back to _notesServices.
			_optionControl.HandleDestroyed += delegate { _optionControl = null; };
			return new OptionControl[] { _optionControl, new NotesIniOptionControl(this) };
		}
		#endregion GUI
		
		#region Serializable Members

        [CollectionElementType(typeof(paramNotesDirectory))]
        [Serialize]
		public ArrayList NotesServices
		{
			get { return _notesServices; }
		}
		
        [Serialize]
        public string NotesIniPath
        {
            get { return _notesIniPath; }
            set { _notesIniPath = value; }
        }
        
        [Serialize]
        public bool UseCustomNotesIniPath
        {
            get { return _useCustomNotesIniPath; }
            set { _useCustomNotesIniPath = value; }
        }
        
        [Serialize]
        public bool UseStrongPassword
        {
            get { return _useStrongPwd; }
            set { _useStrongPwd = value; }
        }
        
        [Serialize]
        public string Password
        {
            get { return _pwd; }
            set { _pwd = value; }
        }		
		#endregion
		
        #region DirectoryProviderParameter Members
        /// <summary>
        /// Because this is an iterator, the source is chosen when enumeration starts, not when the
        /// method is called.
        /// </summary>
        public override IEnumerable<DirectoryServiceInfo> GetDirectoryServiceInfos()
        {
            if (_optionControl != null)
            {
                foreach (DirectoryServiceInfo directoryServiceInfo in _optionControl.GetDirectoryServiceInfos())
                {
                    yield return directoryServiceInfo;
                }
            }
            else
            {
                foreach (paramNotesDirectory serviceParameters in _notesServices)
                {
                    yield return serviceParameters.GetDirectoryServiceInfo();
                }
            }
        }
        #endregion
    }
}
