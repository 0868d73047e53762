/*
 * Abstract base service that keeps two ConferencesManager lists, one of conferences and one of
 * conference templates. Subclasses create entries through NewConference and NewTemplate and
 * register or drop them with the protected Add and Remove helpers. Three license flags and two
 * dial-in defaults are stored here, and each raises its change event only when its value really
 * changes. The public request methods return a failed ResultArgs until a subclass overrides them.
 * Constructor tracing goes through the private TW helpers under the "CCSRV" category.
 */
using System;
using System.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;


namespace Siemens.OptiClient.ConferenceService
{
    /// <summary>
    /// Implements a generic ConferenceService. It can be used for all types of
    /// Cloud Conference Providers (ad hoc, meet me, room system, web)
    /// </summary>
    public abstract class ConferenceService : Service
    {
        private List<Conference> m_listConferences = new List<Conference>();

        /// <summary>
        /// All three licenses start off. Each setter raises the shared LicenseChanged event, so a
        /// subscriber must read all three getters to learn which one changed.
        /// </summary>
        private bool m_bLicenseMeetMeConference = false;
        private bool m_bLicenseAdHocConference = false;
        private bool m_bLicenseWebConference = false;

        /// <summary>
        /// Conferences and templates are kept in separate managers. The protected Add and Remove
        /// helpers below write to these fields directly, so overriding the virtual getters does not
        /// redirect those helpers.
        /// </summary>
        private ConferencesManager m_managerConferences = new ConferencesManager();
        private ConferencesManager m_managerTemplates = new ConferencesManager();
        /// <summary>
        /// Both dial-in defaults start true. Only subclasses can change them, through the protected
        /// setters.
        /// </summary>
        private bool m_bDialInDefaultOpenConference = true;
        private bool m_bDialInDefaultModeratedConference = true;
        /// <summary>
        /// Stored as given, with no range check, so zero or negative values are accepted and no
        /// event is raised when it changes.
        /// </summary>
        private int m_iSuppressJoinLeftIndicationCount = 0;

        /// <summary>
        /// Creates an instance of the <see cref="ConferenceService"/> class.
        /// </summary>
        /// <param name="provider">The provider instance this plugin belongs
        /// to.</param>
        public ConferenceService(Provider provider)
            : base(provider, "ConferenceService", "ConferenceService", false)
        {

            // The entry and leave markers come from TWE and TWL, for example
            // "ConferenceService._ctor (E) - provider = ...". If provider is null,
            // provider.ToString() throws NullReferenceException.
            TWE("ConferenceService._ctor", "provider = " + provider.ToString());
            TWL("ConferenceService._ctor");
        }

        /// <summary>
        /// Creates a new conference template. It needs to be overwritten by child classes.
        /// </summary>
        /// <returns>New conference template</returns>
        public abstract Conference NewTemplate();

        /// <summary>
        /// Creates a new conference. Needs to be overwritten by child classes.
        /// </summary>
        /// <returns>New conference</returns>
        protected abstract Conference NewConference();

        /// <summary>
        /// Gets the <see cref="ConferencesManager"/> instance holding the templates.
        /// </summary>
        public virtual ConferencesManager TemplatesManager
        {
            get { return m_managerTemplates; }
        }

        /// <summary>
        /// Virtual, so a subclass may return another manager, but AddConference and
        /// RemoveConference still use m_managerConferences.
        /// </summary>
        public virtual ConferencesManager ConferencesManager
        {
            get { return m_managerConferences; }
        }

        public virtual bool LicenseMeetMeConference
        {
            get
            {
                return m_bLicenseMeetMeConference;
            }
            set
            {
                // This early return keeps LicenseChanged from firing when the value is set to what
                // it already was.
                if (m_bLicenseMeetMeConference == value) return;
                m_bLicenseMeetMeConference = value;
                TW("LicenseMeetMeConference is changed to " + value);
                OnLicenseChanged();
            }
        }

        public virtual bool LicenseAdHocConference
        {
            get
            {
                return m_bLicenseAdHocConference;
            }
            set
            {
                if (m_bLicenseAdHocConference == value) return;
                m_bLicenseAdHocConference = value;
                TW("LicenseAdHocConference is changed to " + value);
                OnLicenseChanged();
            }
        }

        public virtual bool LicenseWebConference
        {
            get
            {
                return m_bLicenseWebConference;
            }
            set
            {
                if (m_bLicenseWebConference == value) return;
                m_bLicenseWebConference = value;
                TW("LicenseWebConference is changed to " + value);
                OnLicenseChanged();
            }
        }

        /// <summary>
        /// The event is triggered each time when a license for conference was changed. 
        /// </summary>
        public event EventHandler LicenseChanged;
        /// <summary>
        /// One event serves all three license setters and always passes EventArgs.Empty.
        /// </summary>
        protected virtual void OnLicenseChanged()
        {
            // The event delegate is null while nobody subscribes, so the check avoids a
            // NullReferenceException.
            if (LicenseChanged != null) LicenseChanged(this, EventArgs.Empty);
        }


        public virtual bool DialInDefaultOpenConference
        {
            get { return m_bDialInDefaultOpenConference; }
            // The protected setter means only subclasses can change this default, and it notifies
            // only on a real change.
            protected set
            {
                if (m_bDialInDefaultOpenConference == value) return;
                m_bDialInDefaultOpenConference = value;
                OnDialInDefaultOpenConference();
            }
        }

        /// <summary>
        /// Gets or sets SuppressJoinLeftIndicationCount
        /// </summary>
        public virtual int SuppressJoinLeftIndicationCount
        {
            get { return m_iSuppressJoinLeftIndicationCount; }
            set { m_iSuppressJoinLeftIndicationCount = value; }
        }

        public event EventHandler DialInDefaultOpenConferenceChanged;
        /// <summary>
        /// Unlike OnLicenseChanged, this raiser is not virtual, so subclasses cannot intercept it.
        /// </summary>
        protected void OnDialInDefaultOpenConference()
        {
            if (DialInDefaultOpenConferenceChanged != null) DialInDefaultOpenConferenceChanged(this, EventArgs.Empty);
        }

        public virtual bool DialInDefaultModeratedConference
        {
            get { return m_bDialInDefaultModeratedConference; }
            protected set
            {
                if (m_bDialInDefaultModeratedConference == value) return;
                m_bDialInDefaultModeratedConference = value;
                OnDialInDefaultModeratedConference();
            }
        }

        public event EventHandler DialInDefaultModeratedConferenceChanged;
        protected void OnDialInDefaultModeratedConference()
        {
            if (DialInDefaultModeratedConferenceChanged != null) DialInDefaultModeratedConferenceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets a dictionary of valid WebConference providers
        /// </summary>
        public virtual Dictionary<string, int> GetValidWebConferenceProviders()
        {
            // The base class has no web providers and returns null, which CanJoinWebConference
            // treats as "cannot join".
            return null;
        }

        /// <summary>
        /// Gets a dictionary of all WebConference providers
        /// </summary>
        public virtual Dictionary<string, int> GetAllWebConferenceProviders()
        {
            return null;
        }

        /// <summary>
        /// Specifies if a user can join a web conference
        /// </summary>
        public bool CanJoinWebConference()
        {
            // This is true only when an override returns a non-null dictionary with at least one
            // entry. Null or an empty dictionary gives false.
            Dictionary<string, int> validWebConferenceProviders = GetValidWebConferenceProviders();
            if (validWebConferenceProviders != null && validWebConferenceProviders.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// AddConference passes to ConferencesManager.AddConference, and the bool it returns is
        /// dropped here.
        /// </summary>
        protected void AddConference(Conference conference)
        {
            m_managerConferences.AddConference(conference);
        }

        protected void AddTemplate(Conference conferenceTemplate)
        {
            m_managerTemplates.AddConference(conferenceTemplate);
        }
        protected void RemoveTemplate(Conference conferenceTemplate)
        {
            m_managerTemplates.RemoveConference(conferenceTemplate);
        }

        protected void RemoveConference(Conference conference)
        {
            m_managerConferences.RemoveConference(conference);
        }

        /// <summary>
        /// Requests the deletion of a scheduled conference
        /// </summary>
        public virtual ResultArgs DeleteConferenceRequest(Conference conference)
        {
            // Unless a subclass overrides this, callers get a failure ResultArgs with the problem
            // text set and an empty solution text.
            return new ResultArgs("Method 'DeleteConferenceRequest' is not implemented.", "");
        }

        public virtual ResultArgs RemoveTemplateRequest(Conference conferenceTemplate)
        {
            return new ResultArgs("Method 'RemoveConference' is not implemented.", "");
        }

        #region Tracing
        private bool TraceActive
        {
            get
            {
                return Siemens.Diagnostics.Trace.Active;
            }
        }

        private void TWE(string text)
        {
            TW(text + " (E)");
        }

        private void TWE(string text, string additionalText)
        {
            TW(text + " (E) - " + additionalText);
        }

        private void TWL(string text)
        {
            TW(text + " (L)");
        }

        private void TWL(string text, string additionalText)
        {
            TW(text + " (L) - " + additionalText);
        }

        private void TW(string text)
        {
            // Each trace line is written under the "CCSRV" category. TWE and TWL append " (E)" or
            // " (L)" and, when given, " - " followed by the extra text.
            Trace.WriteLine(text, "CCSRV");
        }
        #endregion
    }
}
