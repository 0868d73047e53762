/*
 * Base service for the plugin that exposes one virtual accessor per back-end management facade,
 * plus a few lookup helpers. Every accessor and lookup returns null here, and a subclass overrides
 * only the ones it supports. Callers must handle a null result. The logon parameters passed at
 * construction are kept in a protected field for subclasses.
 */
using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using log4net;
using log4net.Config;
using Siemens.Diagnostics.Logging;
using System.Windows;
using System.ServiceModel;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.JournalFacadeService;
using Siemens.Symphonia.Services.LicenseGrantingService;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.TellMeWhenService;
using Siemens.Symphonia.Services.UserPreferencesService;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.Symphonia.Services.RulesService;
using Siemens.Symphonia.Services;

namespace Siemens.OptiClient.ProfessionalService {
    /// <summary>
    /// Handles communications with symserv and the participating services.
    /// </summary>
    public class ProfessionalService : Siemens.OptiClient.Plugins.Services.Service {

        /// <summary>
        /// This must stay above the logger field, because static initializers run in textual order
        /// and the logger reads this category.
        /// </summary>
        protected static string LOG_CATEGORY = "UCSDK";

        private static ILogger log = LoggerFactory.GetCurrentClassLogger(LOG_CATEGORY);

        /// <summary>
        /// Set only by the two-argument constructor and left null by the one-argument one.
        /// </summary>
        protected LogonParameters logonParameters;

        public ProfessionalService(Siemens.OptiClient.Plugins.Plugin plugin, LogonParameters logonParameters)
            : base(plugin) {
            this.logonParameters = logonParameters;
        }

        public ProfessionalService(Siemens.OptiClient.Plugins.Plugin plugin)
            : base(plugin) {

        }

        /// <summary>
        /// Like every accessor below it, this returns null until a subclass overrides it, so
        /// callers must test for null first.
        /// </summary>
        public virtual IContactManagement ContactManagement {
            get { return null; }
        }

        public virtual ContactConfigurationManagement ContactConfigurationManagement {
            get { return null; }
        }

        public virtual IAppShareService AppShareService {
            get { return null; }
        }

        public virtual JournalFacadeManagement JournalManagement {
            get { return null; }
        }

        public virtual IPresenceManagement31 PresenceManagement {
            get { return null; }
        }

        public virtual EventBrokerManagement EventBrokerManagement {
            get { return null; }
        }

        public virtual IRulesManagement RulesManagement {
            get { return null; }
        }

        public virtual LicenseGrantingManagement LicenseGrantingManagement {
            get { return null; }
        }

        public virtual ITellMeWhenManagement TellMeWhenManagemnt {
            get { return null; }
        }

        public virtual UserPreferencesManagement UserPreferencesManagement {
            get { return null; }
        }

        public virtual IUserServiceManagement UserManagement {
            get { return null; }
        }

        //micmap
        public virtual object SharedServices_EventBrokerService {
            // Typed as object, so whatever a subclass returns has to be cast by the caller.
            get { return null; }
        }

        //micmap
        public virtual object SharedServices_UserPresenceService {
            get { return null; }
        }

        //micmap
        public virtual LogonParameters SymphoniaServicesLogonParameter {
            // This returns null, not the logonParameters field, so a subclass that wants to expose
            // the stored parameters must override it.
            get { return null; }
        }

        //micmap
        public virtual Siemens.OptiClient.Base.Contacts.Contact CurrentOscUser {
            get { return null; }
        }

        //micmap
        public virtual String OwnUserId {
            get { return null; }
        }

        //micmap
        public virtual String FindContactByNumber(String dialInfo) {
            // The default ignores dialInfo and returns null, so a caller sees "no match" unless a
            // subclass overrides this.
            return null;
        }

        //micmap
        public virtual User FindOpenScapeUserByIdentifier(Address addressType) {
            // The argument is a whole Address (name plus kind) despite the parameter name, and a
            // null result means no user was found.
            return null;
        }
    }
}
