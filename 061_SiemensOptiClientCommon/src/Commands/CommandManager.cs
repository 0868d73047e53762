using System;
using System.Collections.Generic;
using Siemens.Collections.Generic;

namespace Siemens.OptiClient.Common.Commands
{
    /// <summary>
    /// Commands are grouped under this manager class.
    /// </summary>
    /// <remarks>
    /// Responsible for maintaining enabled state.
    /// </remarks>
    public abstract class CommandManager : DictionaryManager<string, Command>
    {
        #region Variables

        /// <summary>
        /// Starts false, so a new manager reports disabled until a derived class sets Enabled to
        /// true.
        /// </summary>
        private bool m_bEnabled;
        private string m_sId = "Unknown";
        private string m_sText = "Unknown";

        //Dictonary with all Manager-instances
        //stores unique identifiers for managers
        //and a reference
        private static System.Collections.Generic.Dictionary<string, CommandManager> m_dictonaryManagers = new System.Collections.Generic.Dictionary<string, CommandManager>();

        /// <summary>
        /// Starts true, unlike m_bEnabled, so a new manager counts as visible.
        /// </summary>
        private bool m_bAvailable = true;
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CommandManager()
        {
            // This constructor sets no id and never registers in the global list, so Id stays
            // "Unknown" and GetManager cannot find the instance.
            ItemComparer = new CommandComparer();
        }

        /// <summary>
        /// Constructor, sets unique id to this instance and adds it to the global list
        /// </summary>
        /// <param name="sId"></param>
        public CommandManager(string sId, string sText) : this(sId, sText, true)
        {
        }

        /// <summary>
        /// Constructor, sets unique id to this instance and adds it optionally to the global list
        /// </summary>
        /// <param name="sId"></param>
        /// <param name="bAddToGlobal"></param>
        public CommandManager(string sId, string sText, bool bAddToGlobal)
        {
            // A null or empty id is rejected before anything is stored or registered.
            if (string.IsNullOrEmpty(sId))
            {
                throw new ArgumentException("Id must be set.", "sId");
            }
            m_sId = sId;
            m_sText = sText;
            // Set here as well because this constructor does not chain to the default one.
            ItemComparer = new CommandComparer();
            if (bAddToGlobal)
            {
                // Registering a second manager under an existing id throws, and the first
                // registration stays in place.
                if (!m_dictonaryManagers.ContainsKey(m_sId))
                {
                    m_dictonaryManagers.Add(m_sId, this);
                }
                else
                {
                    throw new ArgumentException("Id must be unique.", "sId");
                }
            }
        }

        #endregion Constructors

        #region Public Event

        public event EventHandler EnabledChanged;

        /// <summary>
        /// Raised only from the Enabled setter, and only when the value really changes.
        /// </summary>
        protected virtual void OnEnabledChanged()
        {
            if (EnabledChanged != null)
            {
                // The handler is read twice, so a handler removed by another thread between the
                // check and the call could leave a null invocation.
                EnabledChanged(this, new EventArgs());
            }
        }

        public event EventHandler AvailableChanged;

        /// <summary>
        /// Raised only from the Available setter, and only when the value really changes.
        /// </summary>
        protected virtual void OnAvailableChanged()
        {
            if (AvailableChanged != null)
            {
                AvailableChanged(this, new EventArgs());
            }
        }

        #endregion Public Event

        #region Public Properties

        /// <summary>
        /// ID of this command manager
        /// </summary>
        public string Id
        {
            get { return m_sId; }
        }

        public string Text
        {
            get
            {
                // Falls back to the id when no text was given, e.g. text "" with id "Print" gives
                // "Print".
                if (string.IsNullOrEmpty(m_sText))
                {
                    return m_sId;
                }
                else
                {
                    return m_sText;
                }
            }
        }

        /// <summary>
        /// Returns all Managers in the global list
        /// </summary>
        public static CommandManager[] Managers
        {
            get
            {
                // Returns a copy, so callers can iterate while managers are added or the list is
                // cleared.
                CommandManager[] array = new CommandManager[m_dictonaryManagers.Count];
                m_dictonaryManagers.Values.CopyTo(array, 0);
                return array;
            }
        }

        public delegate void CommandEventHandler(object sender, CommandEventArgs e);

        /// <summary>
        /// Describes whether or not this commandmanager is enabled.
        /// </summary>
        public virtual bool Enabled
        {
            get { return m_bEnabled; }
            protected set
            {
                // Setting the current value again raises no event.
                if (m_bEnabled == value)
                {
                    return;
                }
                m_bEnabled = value;
                OnEnabledChanged();
            }
        }

        /// <summary>
        /// Describes whether or not this commandmanager is visible.
        /// </summary>
        public virtual bool Available
        {
            get { return m_bAvailable; }
            protected set
            {
                // Setting the current value again raises no event.
                if (m_bAvailable == value)
                {
                    return;
                }
                m_bAvailable = value;
                OnAvailableChanged();
            }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Adds a new command to this manager.
        /// </summary>
        /// <param name="command"></param>
        /// <remarks>
        /// Additinal state checking must be done in the derived classed if need.
        /// </remarks>
        public void Add(Command command)
        {
            // The command is tagged with this manager's id before it is stored, so the tag is set
            // even when storing it fails.
            command.ManagerId = m_sId;
            // The command's own Id is the key, so two commands with the same Id cannot sit in one
            // manager.
            Add(command.Id, command);
        }

        /// <summary>
        /// Removes the given command from this manager.
        /// </summary>
        /// <param name="command"></param>
        protected void Remove(Command command)
        {
            // A null command is ignored instead of failing on command.Id.
            if (command != null)
            {
                Remove(command.Id);
            }
        }

        /// <summary>
        /// Searches the global commandmanager list for the instance with the given id
        /// </summary>
        /// <param name="sId"></param>
        /// <returns></returns>
        public static CommandManager GetManager(string sId)
        {
            // Dictionary lookups throw on a null key, so GetManager(null) does not return null.
            if (m_dictonaryManagers.ContainsKey(sId))
            {
                return m_dictonaryManagers[sId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieve the command with the given id from this manager.
        /// </summary>
        /// <param name="sId">ID of the command.</param>
        /// <returns></returns>
        public Command GetCommand(string sId)
        {
            // Returns null for an unknown id instead of throwing.
            if (ContainsKey(sId))
            {
                return this[sId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Clears all commands from the global list
        /// </summary>
        public void ClearGlobalList()
        {
            // Clears the static list shared by all managers, not just this instance's commands,
            // and it does not remove the commands held by each manager.
            m_dictonaryManagers.Clear();
        }

        #endregion Public Methods

    }
}
