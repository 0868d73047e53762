using System;
using System.Text;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.DeviceService
{
    /// <summary>Represents a Device Service as an abstract baseclass for inherited Device Services</summary>
    public abstract class DeviceService : Service
    {
        /// <summary>Raised after the UserId changes</summary>
        public event EventHandler UserIdChanged;

        /// <summary>Raised after the AcdId changes</summary>
        public event EventHandler AcdIdChanged;

        #region Data

        /// <summary>managerActions</summary>
        private Siemens.OptiClient.Common.Commands.CommandManager m_managerActions;

        /// <summary>managerForwards</summary>
        private Forwards.Manager m_managerForwards;

        /// <summary>managerLines</summary>
        private Lines.Manager m_managerLines;

        /// <summary>managerMedias</summary>
        private Siemens.OptiClient.Common.Commands.CommandManager m_managerMedias;

        /// <summary>managerParking</summary>
        private Parking.Manager m_managerParking;

        /// <summary>managerPickups</summary>
        private Pickups.Manager m_managerPickups;

        /// <summary>managerStates</summary>
        private Siemens.OptiClient.Common.Commands.CommandManager m_managerStates;

        /// <summary>sUserId</summary>
        private String m_sUserId = "";

        /// <summary>sAcdId</summary>
        private String m_sAcdId = "";

        #endregion Data

        /// <summary>Initializes a new instance of the <b>DeviceService</b> class by the specified parameters</summary>
        /// <param name="provider">The Provider of the DeviceService</param>
        /// <param name="managerStates">The StateManager of the DeviceService</param>
        /// <param name="managerActions">The ActionManager of the DeviceService</param>
        /// <param name="managerForwards">The ForwardManager of the DeviceService</param>
        /// <param name="managerLines">The LineManager of the DeviceService</param>
        /// <param name="managerParking">The ParkingManager of the DeviceService</param>
        /// <param name="managerPickups">The PickupManager of the DeviceService</param>
        /// <param name="managerMedias">The MediaManager of the DeviceService</param>
        public DeviceService(Siemens.OptiClient.Plugins.Providers.Provider provider, Siemens.OptiClient.DeviceService.States.Manager managerStates, global::Siemens.OptiClient.DeviceService.Actions.Manager managerActions, Forwards.Manager managerForwards, Lines.Manager managerLines, Parking.Manager managerParking, Pickups.Manager managerPickups, Medias.Manager managerMedias)
            : base(provider, "DeviceService", "DeviceService", false)
        {
            // The constructor stores each manager as given and checks none of them, so a null
            // manager surfaces later as a null from the matching property.
            this.m_managerStates = managerStates;
            this.m_managerActions = managerActions;
            this.m_managerForwards = managerForwards;
            this.m_managerLines = managerLines;
            this.m_managerMedias = managerMedias;
            this.m_managerPickups = managerPickups;
            this.m_managerParking = managerParking;
        }

        #region virtual Events

        /// <summary>Called when the KeyDown event occurs</summary>
        /// <param name="e">A KeyEventArgs that contains the event data</param>
        public virtual void KeyDown(KeyEventArgs e)
        {
            // Nothing to do in baseclass
        }

        /// <summary>Called when the KeyPress event occurs</summary>
        /// <param name="e">A KeyPressEventArgs that contains the event data</param>
        public virtual void KeyPress(KeyPressEventArgs e)
        {
            // Nothing to do in baseclass
        }

        /// <summary>Called when the KeyUp event occurs</summary>
        /// <param name="e">A KeyEventArgs that contains the event data</param>
        public virtual void KeyUp(KeyEventArgs e)
        {
            // Nothing to do in baseclass
        }
        #endregion virtual Events

        #region IDService

        /// <summary>Gets the identity of the logged-on User of the Device Service</summary>
        public String UserId
        {
            get { return this.m_sUserId; }
        }

        /// <summary>Gets the identity of the belonging ACD-Group</summary>
        public String AcdId
        {
            get { return this.m_sAcdId; }
        }

        /// <summary>Sets the UserId- and the AcdId-value</summary>
        /// <param name="sUserId">The new UserId</param>
        /// <param name="sAcdId">The new AcdId</param>
        protected void SetIds(String sUserId, String sAcdId)
        {
            // An unchanged id raises no event, so calling SetIds repeatedly with the same values
            // stays quiet.
            if (this.m_sUserId != sUserId)
            {
                this.m_sUserId = sUserId;

                // The event is raised with a null sender, so handlers must read the new value from
                // UserId rather than from the sender.
                if (this.UserIdChanged != null) this.UserIdChanged(null, new EventArgs());
            }

            // The AcdId is compared and raised on its own, after UserId, so one call can raise
            // none, either one, or both events in this order.
            if (this.m_sAcdId != sAcdId)
            {

                this.m_sAcdId = sAcdId;

                if (this.AcdIdChanged != null) this.AcdIdChanged(null, new EventArgs());
            }
        }
        #endregion IDService

        #region Collections

        /// <summary>Gets the ActionsManager of the Device Service</summary>
        public Siemens.OptiClient.Common.Commands.CommandManager ActionsManager
        {
            get { return this.m_managerActions; }
        }

        /// <summary>Gets the ForwardsManager of the Device Service</summary>
        public Forwards.Manager ForwardsManager
        {
            get { return this.m_managerForwards; }
        }

        /// <summary>Gets the LinesManager of the Device Service</summary>
        public Siemens.OptiClient.Common.Commands.CommandManager LinesManager
        {
            // The field is a Lines.Manager, but it is exposed through its CommandManager base
            // type, so callers must cast to reach members specific to lines.
            get { return this.m_managerLines; }
        }

        /// <summary>Gets the ParkingManager of the Device Service</summary>
        public Parking.Manager ParkingManager
        {
            get { return this.m_managerParking; }
        }

        /// <summary>Gets the PickupsManager of the Device Service</summary>
        public Pickups.Manager PickupsManager
        {
            get { return this.m_managerPickups; }
        }

        /// <summary>Gets the MediasManager of the Device Service</summary>
        public Siemens.OptiClient.Common.Commands.CommandManager MediasManager
        {
            get { return this.m_managerMedias; }
        }

        /// <summary>Gets the StatesManager of the Device Service</summary>
        public Siemens.OptiClient.Common.Commands.CommandManager StatesManager
        {
            get { return this.m_managerStates; }
        }
        #endregion Collections

        #region Private

        /// <summary>Converts the value of this instance to its equivalent string representation</summary>
        public override String ToString()
        {
            // The output has the form "TypeName {- Id = 'x' - UserId = 'y' - Text = 'z'}", built
            // from the Id and Text of the Service base.
            StringBuilder sbOut = new StringBuilder();
            sbOut.Append(this.GetType().Name);

            sbOut.Append(" {");

            sbOut.Append("- Id = '"); sbOut.Append(this.Id);
            sbOut.Append("' - UserId = '"); sbOut.Append(this.UserId);
            sbOut.Append("' - Text = '"); sbOut.Append(this.Text);

            sbOut.Append("'}");

            return sbOut.ToString();
        }
        #endregion Private
    }
}
