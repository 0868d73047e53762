using System;
using System.Collections;

using Siemens.OptiClient.Runtime;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// Container class for InfoItems.
	/// To operate as a thread-safe collection, all public members are synchronized.
	/// Clients can enumerate over elements of the collection and, at the same time, other threads can add elements. 
	/// Specifically, an InfoItemTable's enumerator is guaranteed to be safe while another thread is using it, not that the 
	/// enumeratorts is the absolute latest version of the collection. 
	/// </summary>
	/// <remarks>
	/// The contained object type is "object reference- type transparent" by using the specialized Hashtable object.
	/// </remarks>
	public class InfoItemTable : ICollection
	{
		// ======================================================================
		#region Members

		// Container for item
		private Hashtable m_hashtableItems;
		
		// Synchronisation object 
		private object m_lock = new object();

		#endregion Members
		// ======================================================================
		#region Constructors


		/// <overloads>Initializes a new instance of the InfoItemTable class.</overloads>
		/// <summary>
		/// Initializes a new instance of the InfoItemTable class using the default initial capacity.
		/// </summary>
		public InfoItemTable()
		{
			m_hashtableItems = new Hashtable();
		}
		
		/// <summary>
		/// Initializes a new instance of the InfoItemTable class using the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The inital number of item in the table </param>
		public InfoItemTable(int capacity)
		{
			m_hashtableItems = new Hashtable(capacity);
		}

		#endregion Constructors
		// ======================================================================
		#region Events


		/// <summary>Event occurs when a new item was added to the table.</summary>
		public event EventHandler InfoItemAdded;

		/// <summary>This method raises the event InfoItemAdded.</summary>
		private void OnInfoItemAdded(InfoItem addedInfoItem)
		{
			if(InfoItemAdded != null)
			{
				InfoItemAdded(addedInfoItem, new EventArgs());
			}
		}

		
		/// <summary>Event occurs when a item was deleted from the table.</summary>
		public event EventHandler InfoItemRemoved;

		/// <summary>This method raises the event InfoItemRemoved.</summary>
		private void OnInfoItemRemoved(InfoItem removedInfoItem)
		{
			if(InfoItemRemoved != null)
			{
				InfoItemRemoved(removedInfoItem, new EventArgs());
			}
		}

		#endregion Events
		
		// ======================================================================
		#region Properties
		
		
		/// <summary>
		/// Gets the <see cref="InfoItem"/> with the specified id.
		/// </summary>
		public InfoItem this [string sId]
		{
			get
			{
				// Every public member acquires m_lock through TryEnter with 5 attempts of 400 ms
				// each, plus 100 ms pauses between them. A reader can therefore get null after
				// roughly 2.4 seconds of contention instead of blocking indefinitely.
				if (!TryEnter(m_lock, 5))
				{
					return null;
				}
				InfoItem backupInfoItem = m_hashtableItems[sId] as InfoItem;
				MonitorExit(m_lock);
				return backupInfoItem;
			}
		}
		
		
		/// <summary>
		/// Returns all errors.
		/// </summary>
		public InfoItem[] Errors
		{
			get
			{
				if (!TryEnter(m_lock, 5))
				{
					if (Trace.IsActive)
					{
						Trace.WriteLine("Errors: TryEnter Timeout -> Return: Null");
					}
					return new InfoItem[0];
				}
				ArrayList errors = new ArrayList();
				foreach (InfoItem backupInfoItem in m_hashtableItems.Values)
				{
					if (backupInfoItem.State == ComponentStates.Error)
					{
						errors.Add(backupInfoItem);
					}
				}
				InfoItem[] errorItems = new InfoItem[errors.Count];
				errors.CopyTo(errorItems);
				errors.Clear();
				MonitorExit(m_lock);
				return errorItems;
			}
		}

		/// <summary>
		/// Returns all warnings.
		/// </summary>
		public InfoItem[] Warnings
		{
			get
			{
				if (!TryEnter(m_lock, 5))
				{
					if (Trace.IsActive)
					{
						Trace.WriteLine("Warnings: TryEnter Timeout -> Return: Null");
					}
					return new InfoItem[0];
				}
				ArrayList warnings = new ArrayList();
				foreach (InfoItem backupInfoItem in m_hashtableItems.Values)
				{
					if (backupInfoItem.State == ComponentStates.Warning)
					{
						warnings.Add(backupInfoItem);
					}
				}
				InfoItem[] warningItems = new InfoItem[warnings.Count];
				warnings.CopyTo(warningItems);
				warnings.Clear();
				MonitorExit(m_lock);
				return warningItems;
			}
		}
		
		/// <summary>
		/// Returns all infos.
		/// </summary>
		public InfoItem[] Infos
		{
			get
			{
				if (!TryEnter(m_lock, 5))
				{
					if (Trace.IsActive)
					{
						Trace.WriteLine("Infos: TryEnter Timeout -> Return: Null");
					}
					return new InfoItem[0];
				}
				ArrayList infos = new ArrayList();
				foreach (InfoItem backupInfoItem in m_hashtableItems.Values)
				{
					if (backupInfoItem.State == ComponentStates.Ok)
					{
						infos.Add(backupInfoItem);
					}
				}
				InfoItem[] infoItems = new InfoItem[infos.Count];
				infos.CopyTo(infoItems);
				infos.Clear();
				MonitorExit(m_lock);
				return infoItems;
			}
		}

		#endregion Properties
		// ======================================================================
		#region Methods
		

		/// <summary>
		/// Adds an <see cref="InfoItem"/> with the specified info to the InfoItemTable.
		/// If the info with the specified key exists a refresh of the old info with the new info is processed.
		/// </summary>
		public void Add(InfoItem infoItem)
		{
			bool bAddedNew = false;
			
			if (!TryEnter(m_lock, 5))
			{
				return;
			}
			try
			{
			if (infoItem.Id == null || infoItem.Id == "")
			{
				// A generated id is "InfoItem" plus the current count, for example "InfoItem3"
				// when three items are held. If that id is already taken, the number is raised
				// until an unused id is found.
				int iNewId = m_hashtableItems.Count;
				while (m_hashtableItems.ContainsKey("InfoItem" + iNewId.ToString()))
				{
					iNewId++;
				}
				string sNewId = "InfoItem" + iNewId.ToString();
				infoItem.SetId(sNewId);
			}
			// The indexer re-enters m_lock on the thread that already holds it. Monitor is
			// reentrant, so this succeeds, and the indexer's MonitorExit only releases that inner
			// acquisition.
			if (this[infoItem.Id] != null)
			{
				// For an existing id, the stored item is updated in place and no InfoItemAdded
				// event is raised. The passed instance is not stored.
				this[infoItem.Id].ChangeTo(infoItem.State, infoItem.Text, infoItem.AdditionalText);
			}
			else
			{
				m_hashtableItems.Add(infoItem.Id, infoItem);
				bAddedNew = true;
			}
			}
			finally
			{
			// The lock is released before InfoItemAdded is raised. Handlers can therefore call
			// back into the table without holding the lock.
			MonitorExit(m_lock);
			}
			if (bAddedNew)
			{
				OnInfoItemAdded(infoItem);
			}
		}

			
		/// <summary>
		/// Adds an <see cref="InfoItem"/> with the specified info to the InfoItemTable.
		/// If the info with the specified key exists a refresh of the old info with the new info is processed.
		/// </summary>
		public InfoItem Add(string sId, ComponentStates eComponentState, string sText)
		{
			return Add(sId, eComponentState, sText, "");
		}

		/// <summary> 
		/// Adds an <see cref="InfoItem"/> with the specified info to the InfoItemTable.
		/// If the info with the specified key exists a refresh of the old info with the new info is processed.
		/// </summary>
		public InfoItem Add(string sId, string sText, string sAdditionalText)
		{
			return Add(sId, ComponentStates.Ok, sText, sAdditionalText);
		}

		/// <summary> 
		/// Adds an <see cref="InfoItem"/> with the specified info to the InfoItemTable.
		/// If the info with the specified key exists a refresh of the old info with the new info is processed.
		/// </summary>
		public InfoItem Add(string sId, ComponentStates eComponentState, string sText, string sAdditionalText)
		{
			// This overload holds m_lock while it calls Add(InfoItem), which re-enters it. The
			// inner Add raises InfoItemAdded while this outer lock is still held.
			if (!TryEnter(m_lock, 5))
			{
				return null;
			}
			InfoItem backupInfoItem = null;
			if (sId == null || sId == "")
			{
				int iNewId = m_hashtableItems.Count;
				while (m_hashtableItems.ContainsKey("InfoItem" + iNewId.ToString()))
				{
					iNewId++;
				}
				sId = "InfoItem" + iNewId.ToString();
			}
			if (this[sId] == null)
			{
				backupInfoItem = new InfoItem(sId, eComponentState, sText, sAdditionalText);
				this.Add(backupInfoItem);
				MonitorExit(m_lock);
			}
			else
			{
				backupInfoItem = this[sId];
				// The lock is released before ChangeTo runs, so ChangeTo's own change
				// notifications fire outside the table lock.
				MonitorExit(m_lock);
				backupInfoItem.ChangeTo(eComponentState, sText, sAdditionalText);
			}
			return backupInfoItem;
		}
		
		/// <summary> 
		/// Adds an <see cref="InfoItem"/> with the specified key and info to the InfoItemTable.
		/// </summary>
		public InfoItem Add(string sId, object objectClass)
		{
			// objectClass.ToString() becomes the item text. A null objectClass throws here, before
			// any lock is taken.
			return Add(sId, ComponentStates.Ok, objectClass.ToString(), "");
		}
		
		/// <summary>
		/// Removes all <see cref="InfoItem"/> from the InfoItemTable.
		/// </summary>
		public void Clear()
		{
			InfoItem[] backupInfoItems = null;

			if (!TryEnter(m_lock, 5))
			{
				return;
			}
			// The items are snapshotted through the implicit InfoItem[] conversion, which
			// re-enters m_lock. Removal events are then raised after the lock is released, once
			// for each item that was held.
			backupInfoItems = this;
			m_hashtableItems.Clear();
			MonitorExit(m_lock);
			foreach (InfoItem backupInfoItem in backupInfoItems)
			{
				OnInfoItemRemoved(backupInfoItem);
			}
		}

		/// <summary>
		/// Removes a <see cref="InfoItem"/> with the specified id.
		/// </summary>
		public void Remove(string sId)
		{
			InfoItem backupInfoItem = null;			

			if (!TryEnter(m_lock, 5))
			{
				return;
			}
			backupInfoItem = this[sId];
			if (backupInfoItem != null)
			{
				m_hashtableItems.Remove(sId);
			}			
			MonitorExit(m_lock);			
			if (backupInfoItem != null)
			{
				OnInfoItemRemoved(backupInfoItem);
			}
		}
		
		/// <summary>
		/// Removes a <see cref="InfoItem"/> with the specified id.
		/// </summary>
		public void Remove(InfoItem removeInfoItem)
		{
			bool bRemoved = false;
			if (!TryEnter(m_lock, 5))
			{
				return;
			}
			// Removal matches by Id only. A different instance with the same Id removes the stored
			// item, but the event is raised with the instance that was passed in.
			if (removeInfoItem != null && m_hashtableItems.ContainsKey(removeInfoItem.Id))
			{
				m_hashtableItems.Remove(removeInfoItem.Id);
				bRemoved = true;
			}
			MonitorExit(m_lock);
			if (bRemoved)
			{
				OnInfoItemRemoved(removeInfoItem);
			}
		}

		#endregion Methods
		// ======================================================================
		#region Conversions

		
		/// <summary>
		/// Implicit conversion between the built-in type <strong>InfoItem[]</strong>
		/// and the user-defined type <see cref="InfoItemTable"/>.
		/// </summary>
		public static implicit operator InfoItemTable (InfoItem[] x)
		{
			// A null array throws here. Null entries are skipped, and duplicate ids are merged by
			// Add.
			InfoItemTable infoItemTable = new InfoItemTable(x.Length);
			foreach (InfoItem infoItem in x)
			{
				if (infoItem != null)
				{
					infoItemTable.Add(infoItem);
				}
			}
			return infoItemTable;
		}
		
		/// <summary>
		/// Implicit conversion between the user-defined type <see cref="InfoItemTable"/>
		/// and the built-in <strong>InfoItem[]</strong> type.
		/// </summary>
		public static implicit operator InfoItem[] (InfoItemTable x)
		{
			// Count and CopyTo each lock separately. If an item is added between the two calls,
			// CopyTo throws because the array is too short.
			InfoItem[] arrayInfoItems = new InfoItem[x.Count];
			x.CopyTo(arrayInfoItems, 0);
			return arrayInfoItems;
		}
		
		#endregion Conversions		
		// ======================================================================
		#region Explicit Implementation of ICollection Interface
		
		/// <summary>
		/// Gets the number of <see cref="InfoItem"/> contained in the InfoItemTable.
		/// </summary>
		public int Count
		{
			get
			{
				int iReturnValue = 0;

				if (!TryEnter(m_lock, 5))
				{
					return iReturnValue;
				}
				iReturnValue = m_hashtableItems.Count;				
				MonitorExit(m_lock);
				return iReturnValue;
			}
		}
		
		/// <summary>
		/// Copies the entire <see cref="InfoItemTable"/> to a one-dimentional Array
		/// with the specified starting index.
		/// </summary>
		public void CopyTo(Array array, int arrayIndex)
		{
			if (!TryEnter(m_lock, 5))
			{
				return;
			}
			m_hashtableItems.Values.CopyTo(array, arrayIndex);
			MonitorExit(m_lock);
		}
		
		/// <summary>
		/// Gets a value indicating whether access to the InfoItemTable is 
		/// synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				bool bReturnValue = false;

				if (!TryEnter(m_lock, 5))
				{
					return bReturnValue;
				}
				bReturnValue = m_hashtableItems.IsSynchronized;				
				MonitorExit(m_lock);
				return bReturnValue;
			}
		}
		
		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="InfoItemTable"/>.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				object objReturnValue = null;

				if (!TryEnter(m_lock, 5))
				{
					return objReturnValue;
				}
				objReturnValue = m_hashtableItems.SyncRoot;
				MonitorExit(m_lock);
				return objReturnValue;
			}
		}	
	

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="InfoItemTable"/>.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			IEnumerator backupEnumerator = null;
			if (!TryEnter(m_lock, 5))
			{
				return backupEnumerator;
			}
			// The enumerator over the values yields the InfoItems. It is returned after the lock
			// is released, so it is not protected against concurrent changes.
			backupEnumerator = m_hashtableItems.Values.GetEnumerator();
			MonitorExit(m_lock);
			return backupEnumerator;
		}

		#endregion Explicit Implementation of ICollection Interface
		// ======================================================================
		#region Help methods

				
		private void MonitorExit(object objlock)
		{
			System.Threading.Monitor.Exit(objlock);
		}
		
		/// <summary>
		/// Each attempt waits up to 400 ms. The loop gives up early once the application is
		/// shutting down.
		/// </summary>
		private bool TryEnter(object objlock, int nTrys)
		{
			int iPos = 0;
			while (true)

			{
				// block the current thread until it can enter the Monitor 
				if (System.Threading.Monitor.TryEnter(objlock, 400))
				{
					return true;
				}
				if (Siemens.OptiClient.Runtime.Application.ShutingDown)
				{
					Trace.WriteLine("TryEnter return = false because is ShutingDown");
					return false;
				}
				iPos++;
				// With nTrys = 5, there are five 400 ms attempts with four 100 ms sleeps between
				// them.
				if (iPos >= nTrys)
				{
					break;
				}
				Trace.WriteLine("TryEnter false, wait 100 miliseconds and try again n = " + iPos);
				System.Threading.Thread.Sleep(100);
			}
			Trace.WriteLine("TryEnter return = false");
			return false;
		}

		#endregion Help methods

	}
}
