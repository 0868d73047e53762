using System;

namespace Siemens.OptiClient.WorkgroupService
{
    /// <summary>
    /// Defines a class to store the arguments to workgroup
    /// events in the WorkgroupService.
    /// </summary>
    public class WorkgroupEventArgs : EventArgs
    {
        /// <summary>
        /// The workgroup that generated the event.
        /// </summary>
        private Workgroup workgroup;

        /// <summary>
        /// Creates a new instance with the specified workgroup.
        /// </summary>
        /// <param name="workgroup">The workgroup to create this instance from.</param>
        public WorkgroupEventArgs(Workgroup workgroup)
        {
            // Stored as given. A null workgroup is not rejected.
            this.workgroup = workgroup;
        }

        /// <summary>
        /// Gets the workgroup that generated the event.
        /// </summary>
        public Workgroup Workgroup
        {
            get
            {
                return (workgroup);
            }
        }
    } // class WorkgroupEventArgs
} // namespace WorkgroupService
