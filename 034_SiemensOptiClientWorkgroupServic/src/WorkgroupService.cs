using System;
using System.Collections;
using Siemens.OptiClient;

namespace Siemens.OptiClient.WorkgroupService 
{
	public enum ContactTypeEnum {BuddyList = 0, Exchange = 1, External = 2};

	/// <summary>
	/// Abstract base for workgroup services. It forwards the static WorkgroupManager events to its
	/// own subscribers on a per-instance worker thread, so listeners never run on the thread that
	/// changed the list.
	/// </summary>
	public abstract class WorkgroupService:OptiClient.Plugins.Services.Service
	{
		/// <summary>
		/// Every service has a WorkerThread to handle events
		/// </summary>
		private WorkerThread eventHandler;

		private WorkgroupEventHandler WorkgroupAddedDel = null;
		private WorkgroupEventHandler WorkgroupRemovedDel = null;
		private WorkgroupEventHandler WorkgroupChangedDel = null;
		
		/// <summary>
		/// Lock-free add: combine against a snapshot and publish with CompareExchange. If another
		/// thread swapped the field in between, CompareExchange returns a different delegate and
		/// the loop retries with the fresh value.
		/// </summary>
		public event WorkgroupEventHandler WorkgroupAdded 
		{
			add 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupAddedDel;  
					assumed = original;
					WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupAddedDel, newDel, assumed);
				}
				while (original != assumed); 
			}
			// Same retry loop for removal. Removing a handler that was never added leaves the list
			// unchanged, and the swap still succeeds.
			remove 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupAddedDel;  
					assumed = original;
					WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupAddedDel, removeDel, assumed);
				}
				while (original != assumed); 
			}
		}

		public event WorkgroupEventHandler WorkgroupRemoved 
		{
			add 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupRemovedDel;  
					assumed = original;
					WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupRemovedDel, newDel, assumed);
				}
				while (original != assumed); 
			}
			remove 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupRemovedDel;  
					assumed = original;
					WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupRemovedDel, removeDel, assumed);
				}
				while (original != assumed); 
			}
		}

		public event WorkgroupEventHandler WorkgroupChanged 
		{
			add 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupChangedDel;  
					assumed = original;
					WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupChangedDel, newDel, assumed);
				}
				while (original != assumed); 
			}
			remove 
			{  
				WorkgroupEventHandler original, assumed;
				do 
				{
					original = this.WorkgroupChangedDel;  
					assumed = original;
					WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
					original = System.Threading.Interlocked.CompareExchange (ref this.WorkgroupChangedDel, removeDel, assumed);
				}
				while (original != assumed); 
			}
		}

		/// <summary>
		/// c'tor of WorkgroupService which has to be called by derived services:
		///		- Starts a new thread for event handling
		///		- Attaches handlers to events of internal WorkgroupManager
		/// (further initialization has to be performed by derived service!)
		/// </summary>
		/// <param name="plugin">parent Plugin object</param>
		/// <param name="sId">English text for identifying the service</param>
		/// <param name="sText">I18N text for displaying the service</param>
		public WorkgroupService (Siemens.OptiClient.Plugins.Plugin plugin, string sId, string sText) : base (plugin, sId, sText)
		{			
			// The worker thread must be running before the manager handlers are attached, because
			// any manager event is enqueued to it at once.
			eventHandler = new WorkerThread(TraceCategory.WRKGP);
			eventHandler.Start();
			// These handlers are attached to static events, so the manager holds this instance
			// until Stopp detaches them.
			WorkgroupManager.WorkgroupAdded +=new WorkgroupEventHandler(this.OnWorkgroupAdded);
			WorkgroupManager.WorkgroupChanged +=new WorkgroupEventHandler(this.OnWorkgroupChanged);
			WorkgroupManager.WorkgroupRemoved +=new WorkgroupEventHandler(this.OnWorkgroupRemoved);
		}

		/// <summary>
		///  EventHandler for Workgroup-events:
		///  Add-event is encapsulated in an EventTask object and is enqueued in the service's eventHandler
		/// </summary>
		protected virtual void OnWorkgroupAdded(object sender, WorkgroupEventArgs e)
		{
			// The current subscriber list is captured now. Subscribers added after this call do
			// not see this event. A null list is allowed, and EventTask.Handle skips it.
			eventHandler.Enqueue( new EventTask (WorkgroupAddedDel, sender, e));
		}

		/// <summary>
		///  EventHandler for Workgroup-events:
		///  Changed-event is encapsulated in an EventTask object and is enqueued in the service's eventHandler
		/// </summary>
		protected virtual void OnWorkgroupChanged(object sender, WorkgroupEventArgs e)
		{
			eventHandler.Enqueue( new EventTask (WorkgroupChangedDel, sender, e));
		}

		/// <summary>
		///  EventHandler for Workgroup-events:
		///  Remove-event is encapsulated in an EventTask object and is enqueued in the service's eventHandler
		/// </summary>
		protected virtual void OnWorkgroupRemoved(object sender, WorkgroupEventArgs e)
		{
			eventHandler.Enqueue( new EventTask (WorkgroupRemovedDel, sender, e));
		}

		/// <summary>
		/// Returns a single workgroup by it's ID
		/// </summary>
		public virtual Workgroup GetByID(int ID)
		{
			return WorkgroupManager.GetByID( ID );
		}

		/// <summary>
		/// Returns a single workgroup by it's external ID
		/// </summary>
        public virtual Workgroup GetByWorkGroupID(string ID)
		{
			return WorkgroupManager.GetByExternalID( ID );
		}

		/// <summary>
		/// Returns the first workgroup which matches the given name
		/// </summary>
		public virtual Workgroup GetByName(string name)
		{
			return WorkgroupManager.GetByName(name);
		}

		/// <summary>
		/// Get a list of all workgroups which match the given name.
		/// </summary>
		public virtual Workgroup[] GetAllByName(string name)
		{
			return WorkgroupManager.GetAllByName(name);
		}

		/// <summary>
		/// Get a list of all workgroups the given participant is a member of.
		/// </summary>
		public virtual Workgroup[] GetWorkgroupsWithParticipantId(string id)
		{
			return WorkgroupManager.GetWorkgroupsWithParticipantId(id);
		}

		/// <summary>
		/// Get all Workgroups currently in the manager.
		/// </summary>
		public virtual Workgroup[] GetAll()
		{
			return WorkgroupManager.GetAll();
		}

		/// <summary>
		/// Stop service and put itself in a baseState
		/// </summary>
		protected void Stopp()
		{
			try 
			{
				WorkgroupManager.WorkgroupAdded -= new WorkgroupEventHandler(this.OnWorkgroupAdded);
				WorkgroupManager.WorkgroupChanged -= new WorkgroupEventHandler(this.OnWorkgroupChanged);
				WorkgroupManager.WorkgroupRemoved -= new WorkgroupEventHandler(this.OnWorkgroupRemoved);
				// Shut down the worker after detaching, so no new manager events are queued to a
				// thread that is ending.
				eventHandler.Shutdown();
			}					
			catch (Exception e)
			{
				Siemens.Diagnostics.Trace.WriteLine("WorkgroupService.Dispose: Failed disposing workgroup service with exception\n" + e.Message, "WRKGRP");
			}
		}

		/// <summary>
		/// Process-wide store of workgroups shared by all service instances. Every read and write
		/// of the list is serialized on workgroups.SyncRoot. The events are raised while that lock
		/// is held.
		/// </summary>
		protected internal class WorkgroupManager
		{
			private static System.Collections.ArrayList workgroups = new System.Collections.ArrayList();
			private static System.Collections.Queue eventsQueue = new System.Collections.Queue();

			// Events.
			private static WorkgroupEventHandler WorkgroupAddedDel = null;
			private static WorkgroupEventHandler WorkgroupRemovedDel = null;
			private static WorkgroupEventHandler WorkgroupChangedDel = null;

			/// <summary>
			/// Static event using the same CompareExchange retry pattern as the instance events.
			/// StopManager clears all three subscriber lists.
			/// </summary>
			public static event WorkgroupEventHandler WorkgroupAdded
			{
				add 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupAddedDel;  
						assumed = original;
						WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupAddedDel, newDel, assumed);
					}
					while (original != assumed); 
				}
				remove 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupAddedDel;  
						assumed = original;
						WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupAddedDel, removeDel, assumed);
					}
					while (original != assumed); 
				}
			}

			public static event WorkgroupEventHandler WorkgroupRemoved
			{
				add 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupRemovedDel;  
						assumed = original;
						WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupRemovedDel, newDel, assumed);
					}
					while (original != assumed); 
				}
				remove 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupRemovedDel;  
						assumed = original;
						WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupRemovedDel, removeDel, assumed);
					}
					while (original != assumed); 
				}
			}

			public static event WorkgroupEventHandler WorkgroupChanged
			{
				add 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupChangedDel;  
						assumed = original;
						WorkgroupEventHandler newDel = (WorkgroupEventHandler) Delegate.Combine(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupChangedDel, newDel, assumed);
					}
					while (original != assumed); 
				}
				remove 
				{  
					WorkgroupEventHandler original, assumed;
					do 
					{
						original = WorkgroupManager.WorkgroupChangedDel;  
						assumed = original;
						WorkgroupEventHandler removeDel = (WorkgroupEventHandler) Delegate.Remove(assumed, value);
						original = System.Threading.Interlocked.CompareExchange (ref WorkgroupManager.WorkgroupChangedDel, removeDel, assumed);
					}
					while (original != assumed); 
				}
			}
			
			/// <summary>
			/// Count of workgroups in the manager
			/// </summary>
			public static int Count
			{
				get 
				{
					lock (workgroups.SyncRoot)
					{
						return workgroups.Count;
					}
				}
			}

			/// <summary>
			/// Start the manager.
			/// </summary>
			public static void StartManager()
			{
				Siemens.Diagnostics.Trace.WriteLine ("WorkgroupManager.StartManager + Started manager.", "WRKGRP");
			}

			/// <summary>
			/// Stop the manager and clean it to its base state.
			/// </summary>
			public static void StopManager()
			{
				lock (workgroups.SyncRoot)
				{
					workgroups.Clear();
					WorkgroupAddedDel = null;
					WorkgroupRemovedDel = null;
					WorkgroupChangedDel = null;
				}
				Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.StopManager", "Stopped manager.");
			}

			/// <summary>
			/// Add workgroup
			/// </summary>
			public static void AddWorkgroup(object sender, Workgroup workgroup)
			{
				// A null workgroup is rejected before the lock is taken. It throws
				// NullReferenceException rather than ArgumentNullException.
				if (workgroup == null)
				{
					Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "Cannot add null workgroup, throwing exception.");
					throw new NullReferenceException("Cannot add a null workgroup.");
				}

				lock (workgroups.SyncRoot)
				{
					// Duplicates are detected with ArrayList.Contains, which uses
					// Workgroup.Equals. Adding the same group twice throws, and the list is left
					// unchanged.
					if (workgroups.Contains(workgroup))
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "Cannot add a workgroup that is already contained, throwing exception.");
						throw new ArgumentException("The workgroup already exists in the manager.");
					}

					Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "Adding workgroup '", workgroup.Name, "'.");
					workgroups.Add(workgroup);
					if (WorkgroupAddedDel != null)
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "Enqueueing WorkgroupAdded event.");
						// Raised inside the list lock, so listeners see events in the same order
						// as the list changes.
						CallEventDelegate(WorkgroupAddedDel, sender, new WorkgroupEventArgs(workgroup));
					}
					else
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "No listeners for WorkgroupAdded event!");
					}
				}
			}

			/// <summary>
			/// Remove workgroup
			/// </summary>
			public static void RemoveWorkgroup(object sender, Workgroup workgroup)
			{
				lock (workgroups.SyncRoot)
				{
					// The containment test runs first, so a null workgroup reaches the null
					// branches below only if the list actually holds a null entry.
					if (workgroups.Contains(workgroup))
					{
						if (workgroup == null)
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "Removing null workgroup.");
						}
						else
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "Removing workgroup (name: ", workgroup.Name, ", id: ", workgroup.ID, ", external ID: ", workgroup.ExternalID, ").");
						}
						workgroups.Remove(workgroup);
						if (WorkgroupRemovedDel != null)
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "Enqueueing WorkgroupRemoved event.");
							CallEventDelegate(WorkgroupRemovedDel, sender, new WorkgroupEventArgs(workgroup));
						}
						else
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "No listeners for WorkgroupRemoved event!");
						}
					}
					else
					{
						if (workgroup == null)
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "No matching workgroup found, so doing nothing (workgroup object is null).");
						}
						else
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroup", "No matching workgroup found, so doing nothing (name: ", workgroup.Name, ", id: ", workgroup.ID, ", external ID: ", workgroup.ExternalID, ").");
						}
					}
				}
			}

			/// <summary>
			/// Remove workgroup by id
			/// </summary>
			public static void RemoveWorkgroupByID(object sender, int id)
			{

				lock (workgroups.SyncRoot)
				{
					Workgroup workgroup = null;
					// Only the first group with a matching ID is removed. If IDs repeat, later
					// duplicates stay in the list.
					foreach (Workgroup wg in workgroups)
					{
						if (wg.ID == id)
						{
							workgroup = wg;
							break;
						}
					}
					if (workgroup != null)
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroupByID", "Removing workgroup '", workgroup.Name, "' with id ", id, ".");
						workgroups.Remove(workgroup);
						if (WorkgroupRemovedDel != null)
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroupByID", "Enqueueing WorkgroupRemoved event.");
							CallEventDelegate(WorkgroupRemovedDel, sender, new WorkgroupEventArgs(workgroup));
						}
						else
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroupByID", "No listeners for WorkgroupRemoved event!");
						}
					}
					else
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.RemoveWorkgroupByID", "No workgroup to remove with id ", id, ", so doing nothing.");
					}
				}
			}

			/// <summary>
			/// Remove workgroup by external id
			/// </summary>
			public static void RemoveWorkgroupByExternalID(object sender, string externalId)
			{
				lock (workgroups.SyncRoot)
				{
					// The list lock is re-entered by GetByExternalID and RemoveWorkgroup. Monitor
					// locks are reentrant, so lookup and removal happen as one atomic step. An
					// unknown ID passes null to RemoveWorkgroup, which only traces and does
					// nothing.
					RemoveWorkgroup(sender,GetByExternalID(externalId));
				}
			}

			/// <summary>
			/// Checks if workgroup instance is contained
			/// </summary>
			public static bool Contains(Workgroup workgroup)
			{
				lock (workgroups.SyncRoot)
				{
					return workgroups.Contains(workgroup);
				}
			}

			/// <summary>
			/// Checks if workgroup with given id is already contained
			/// </summary>
			public static bool ContainsByID(int id)
			{
				bool ret = false;
				lock (workgroups.SyncRoot)
				{
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.ID == id)
						{							
							ret = true;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Checks if a workgroup with given ExternalID is already contained
			/// </summary>
			public static bool ContainsByExternalID(string externalId)
			{
				bool ret = false;
				lock (workgroups.SyncRoot)
				{
					foreach (Workgroup workgroup in workgroups)
					{
						// Uses string ==, so this is an ordinal, case-sensitive match. A null
						// externalId matches groups whose ExternalID is null.
						if (workgroup.ExternalID == externalId)
						{
							ret = true;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Checks if workgroup with given name is already contained
			/// </summary>
			public static bool ContainsByName(string name)
			{
				bool ret = false;
				lock (workgroups.SyncRoot)
				{
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.Name == name)
						{							
							ret = true;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Return a workgroup by it's id.
			/// </summary>
			/// <returns>The workgroup associated with the corresponding id. If not found; returns null.</returns>
			public static Workgroup GetByID(int ID)
			{
				Workgroup ret = null;
				lock (workgroups.SyncRoot)
				{
					ret = null;
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.ID == ID)
						{
							ret = workgroup;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Return a workgroup by it's external id.
			/// </summary>
			/// <returns>The workgroup associated with the corresponding external id. If not found; returns null.</returns>
			public static Workgroup GetByExternalID(string externalId)
			{
				Workgroup ret = null;
				lock (workgroups.SyncRoot)
				{
					ret = null;
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.ExternalID == externalId)
						{
							ret = workgroup;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Return a workgroup by it's name.
			/// </summary>
			/// <returns>The workgroup associated with the corresponding name. If not found; returns null.</returns>
			public static Workgroup GetByName(string name)
			{
				Workgroup ret = null;
				lock (workgroups.SyncRoot)
				{
					ret = null;
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.Name == name)
						{
							ret = workgroup;
							break;
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// Get a list of all workgroups which match the given name.
			/// </summary>
			public static Workgroup[] GetAllByName(string name)
			{
				ArrayList tmpGroups;
				Workgroup[] ret;
				lock (workgroups.SyncRoot)
				{
					tmpGroups = new ArrayList();
					foreach (Workgroup workgroup in workgroups)
					{
						if (workgroup.Name == name)
						{
							tmpGroups.Add(workgroup);
						}
					}
					ret = (Workgroup[])tmpGroups.ToArray(typeof(Workgroup));
				}
				return ret;
			}
		
			/// <summary>
			/// Get a list of all workgroups the given participant is a member of
			/// </summary>
			public static Workgroup[] GetWorkgroupsWithParticipantId(string id)
			{
				ArrayList workgroupsList;
				Workgroup[] ret;
				lock (workgroups.SyncRoot)
				{
					workgroupsList = new ArrayList();
					foreach (Workgroup workgroup in workgroups)
					{
						// The inner break adds each group at most once, even if the member appears
						// several times in it. MemberID must not be null, or Equals throws inside
						// the lock.
						foreach (WorkgroupParticipant workgroupParticipant in workgroup.Participants)
						{
							if (workgroupParticipant.MemberID.Equals(id))
							{
								workgroupsList.Add(workgroup);
								break;
							}
						}
					}
					ret = (Workgroup[])workgroupsList.ToArray(typeof(Workgroup));
				}
				return ret;
			}

			/// <summary>
			/// Get all Workgroups currently in the manager.
			/// </summary>
			public static Workgroup[] GetAll()
			{
				Workgroup[] ret;
				lock (workgroups.SyncRoot)
				{
					ret = (Workgroup[])workgroups.ToArray(typeof(Workgroup));
				}
				return ret;
			}

			/// <summary>
			/// Raises the WorkgroupChanged event for a contained workgroup.
			/// </summary>
			/// <param name="workgroup">The workgroup that changed.</param>
			protected internal static void Update(object sender, Workgroup workgroup)
			{
				lock (workgroups.SyncRoot)
				{
					if (WorkgroupChangedDel != null)
					{
						if (workgroups.Contains(workgroup))
						{
							Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.AddWorkgroup", "Enqueueing WorkgroupChanged event.");
							CallEventDelegate(WorkgroupChangedDel, sender, new WorkgroupEventArgs(workgroup));
						}
					}
					else
					{
						Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.Update", "No listeners for WorkgroupChanged event!");
					}
				}
			}

			/// <summary>
			/// Helper function to guarantee atomic event function call.
			/// </summary>
			private static void CallEventDelegate(WorkgroupEventHandler handler, object sender, WorkgroupEventArgs args)
			{
				lock (eventsQueue.SyncRoot)
				{
					CallEventItem item = new CallEventItem();
					item.handler = handler;
					item.sender = sender;
					item.args = args;
					if (eventsQueue.Count > 0)
					{
						eventsQueue.Enqueue(item);
					}
					else
					{
						eventsQueue.Enqueue(item);
						while (eventsQueue.Count > 0)
						{
							CallEventItem routingItem = (CallEventItem)eventsQueue.Peek();
							// If a handler throws, the exception is traced and the item is still
							// removed from the head of the queue, so later events keep being
							// dispatched.
							try
							{
								routingItem.handler(routingItem.sender, routingItem.args);
							}
							catch (Exception e)
							{
								Trace.WriteLine(TraceCategory.WRKGP, "WorkgroupManager.CallEventDelegate", "Event handler threw exception: ", e.Message);
							}
							eventsQueue.Dequeue();
						}
					}
				}
			}

			/// <summary>
			/// Helper struct for keeping event-call requests in the event queue.
			/// </summary>
			private struct CallEventItem
			{
				public WorkgroupEventHandler handler;
				public object sender;
				public WorkgroupEventArgs args;
			}
		}
		
		#region  SubClasses
		/// <summary>
		/// Queues one captured subscriber list with its arguments for the worker thread. Cancel
		/// does nothing, so a cancelled event is simply dropped.
		/// </summary>
		private class EventTask : Task
		{
			private WorkgroupEventHandler handler;
			private object sender;
			private WorkgroupEventArgs args;
			#region ctor
			public EventTask ( WorkgroupEventHandler handler, object sender, WorkgroupEventArgs args)
			{
				this.handler = handler;
				this.sender = sender;
				this.args = args;
			}
			#endregion
			#region Task implementation
			public void Handle()
			{
				// A null handler means there were no subscribers when the event was enqueued.
				if (handler != null)
				{
					handler(sender, args);
				}
			}

			public void Cancel()
			{
			}
			#endregion
		}
		#endregion

		#region abstract Methods
		public abstract void StartConferenceFromCollab(int collabId);
		public abstract void StartVoiceConference(CollabMemberInfo[] collabMembInfo);
        public abstract void StartVoiceConference(string ContactExternalIdList);
        public abstract void StartConference(string workGroupId, int mediaMode, string starterMemberId);
        public abstract void JoinWorkgroupConference(string workGroupId, string joinMemberId);
        public abstract void StartWebConferenceFromCollab(int collabID, bool haveReceivedTheVoiceConf);
        public abstract void CreateWorkGroup(Workgroup workGrp);
        public abstract void UpdateWorkgroup(Workgroup workgroup, WorkgroupProperties updatedWorkgroupProps);
        public abstract bool UpdateWorkgroupMember(Workgroup workgroup, WorkgroupParticipant participant);
        public abstract void DeleteWorkGroup(string externalId);

        public abstract string[] GetFreeONSNumbers();
		#endregion
	}
}
