using System;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;
using String = System.String;

namespace Siemens.OptiClient.DeviceService.Parking
{
    /// <summary>Represents the Manager for the parked Calls of a Device Service</summary>
    /// <remarks>Parking.Manager do not derive from CommanManager!</remarks>
    public abstract class Manager
    {
        /// <summary>Raised after a Parking.Call is added</summary>
        public event EventHandler CallAdded;

        /// <summary>Raised after a Parking.Call is removed</summary>
        public event EventHandler CallRemoved;

        /// <summary>Raised after Parking.Calls are collected, this can be used to indicate updates on the GUI-Side</summary>
        public event EventHandler CallsRefreshed;

        /// <summary>Raised when devices needs to refresh the Parking.Calls</summary>
        public event EventHandler CallsRefreshRequested;

        /// <summary>Raised when things has to be refreshed, like SBA-Information and stuff</summary>
        public event EventHandler SlotsRefreshRequested;

        #region Literals
        /// <summary>Localized UnParkFeature</summary>
        private static String l_sUnParkFeature = Lng.GetString("ParkingManager", "UnParkFeature.Text", "Ruf entparken");

        /// <summary>Localized UnParkFeatureTooltip</summary>
        private static String l_sUnParkFeatureTooltip = Lng.GetString("ParkingManager", "UnParkFeatureTooltip.Text", "Entparkt einen Ruf");
        #endregion Literals

        #region Data

        /// <summary>Holds the UnParkAction</summary>
        private Unpark m_actionUnpark = new Unpark("Unpark", l_sUnParkFeature, l_sUnParkFeatureTooltip);

        /// <summary>List of Slot's</summary>
        private List<String> m_colSlots = new List<String>();

        /// <summary>Holds the Parking.Calls of the Manager</summary>
        private List<Call> m_colCalls = new List<Call>();

        #endregion Data

        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        public Manager()
        {
            // The Unpark action starts disabled and only asks listeners to refresh the parked
            // calls; the unparking itself is left to subscribers of CallsRefreshRequested.
            this.m_actionUnpark.Invoked += new global::Siemens.OptiClient.Common.Commands.Command.InvokedEventHandler(this.Refresh_Clicked);
            this.m_actionUnpark.Enabled = false;
        }

        /// <summary>Adds a Parking.Call to the Manager</summary>
        /// <param name="callAdd">The Parking.Call to add</param>
        public void CallAdd(Call callAdd)
        {
            // A null callAdd throws here, before anything is added to the list.
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("Parking.Call added - Nr = " + callAdd.Nr.ToString());

            this.m_colCalls.Add(callAdd);

            // The added Call is passed as the sender, and the EventArgs carry nothing.
            if (this.CallAdded != null) this.CallAdded(callAdd, new EventArgs());
        }

        /// <summary>Removes a Parking.Call added before</summary>
        /// <param name="callRemove">The Parking.Call to remove</param>
        public void CallRemove(Call callRemove)
        {
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("Parking.Call removed - Nr = " + callRemove.Nr.ToString());

            // Removing a call that is not in the list still writes the trace entry and still
            // raises CallRemoved.
            this.m_colCalls.Remove(callRemove);

            if (this.CallRemoved != null) this.CallRemoved(callRemove, new EventArgs());
        }

        /// <summary>Removes all added Parking.Calls</summary>
        public void CallRemoveAll()
        {
            if (Siemens.Diagnostics.Trace.Active) Trace.WriteLine("Call RemoveAll");

            // Calls are removed one at a time through CallRemove so each raises its own
            // CallRemoved; taking the first item each round avoids changing the list while
            // enumerating it.
            while (this.m_colCalls.Count > 0)
            {
                Call call = null;
                foreach (Call c in this.m_colCalls)
                {
                    call = c;
                    break;
                }
                // This stops the loop if no item can be read even though Count is above zero.
                if (call == null) break;
                this.CallRemove(call);
            }
        }

        /// <summary>Gets the Slots currently available</summary>
        public System.Collections.ICollection Slots
        {
            // The live lists are returned without a copy, so callers see later additions and
            // removals.
            get { return this.m_colSlots as System.Collections.ICollection; }
        }

        /// <summary>Gets the Calls currently waiting</summary>
        public System.Collections.ICollection Calls
        {
            get { return this.m_colCalls as System.Collections.ICollection; }
        }

        /// <summary>Raises the CallsRefreshRequested Event</summary>
        /// <returns>True if the ParkingManager has subscribed listners, false otherwise</returns>
        public Boolean RefreshCalls()
        {
            // The return value lets the caller tell whether any device is listening; false means
            // nothing handled the request.
            if (this.CallsRefreshRequested != null)
            {
                this.CallsRefreshRequested(null, new EventArgs());
                return true;
            }
            return false;
        }

        /// <summary>Raises the SlotsRefreshRequested Event</summary>
        /// <returns>True if the ParkingManager has subscribed listners, false otherwise</returns>
        public Boolean RefreshSlots()
        {
            if (this.SlotsRefreshRequested != null)
            {
                this.SlotsRefreshRequested(null, new EventArgs());
                return true;
            }
            return false;
        }

        /// <summary>Called when calls are refreshed, raises the CallsRefreshed event</summary>
        public void DoConnectionsRefreshed()
        {
            if (this.CallsRefreshed != null) this.CallsRefreshed(null, new EventArgs());
        }

        /// <summary>Gets the UnparkAction - Note: Specific for the OCM</summary>
        public Unpark UnparkAction
        {
            get { return this.m_actionUnpark; }
        }

        /// <summary>Handles the UnparkAction</summary>
        /// <param name="sender">Object which raised the Action</param>
        /// <param name="e">EventData</param>
        private void Refresh_Clicked(object sender, InvokedEventArgs e)
        {
            if (this.CallsRefreshRequested != null) this.CallsRefreshRequested(null, new EventArgs());
        }

        /// <summary>Sets the connection-state of the Parking-Manager</summary>
        /// <param name="bConnected">False if disconnected, true otherwise</param>
        protected virtual void SetState(Boolean bConnected)
        {
            // The check on an unchanged value avoids setting Enabled again with the same state.
            if (null == this.m_actionUnpark) return;

            if (this.m_actionUnpark.Enabled == bConnected)
            {
                return;
            }
            this.m_actionUnpark.Enabled = bConnected;
        }

        /// <summary>Gets the parkpositions calls can be Parked at</summary>
        /// <returns>Zero-based array of integersa, with every entry representing a parkposition</returns>
        public virtual Int32[] GetParkPositions()
        {
            // The base reports no park positions; derived managers supply real ones.
            return new Int32[] { };
        }
    }
}
