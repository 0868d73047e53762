using System;
using System.Collections;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins.Providers
{
	/// <summary>
	/// Verwaltet PlugIns vom Typ Provider
	/// </summary>
	public class ProviderPluginsManager : PluginManager, ICollection
	{
		/// <summary>
		/// Intentionally empty; the constructor calls it.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Wird erzeugt, wenn ein Provider gestartet wurde
		/// </summary>
		public event ProviderEventHandler Started;

		/// <summary>
		/// Wird erzeugt, wenn ein Provider gestoppt wurde
		/// </summary>
		public event ProviderEventHandler Stopped;

		/// <summary>
		/// Erzeugt ein neues Objekt
		/// </summary>
		public static ProviderPluginsManager Create()
		{
			// The constructor is protected, so instances come from this factory or from
			// subclasses.
			return new ProviderPluginsManager();
		}

		/// <summary>
		/// ist der LIN-String der in den Providern verwendet wird und abgesetzt wird
		/// </summary>
		private string m_sLin = "";

		/// <summary>
		/// Erzeugt ein neues Objekt
		/// </summary>
		protected ProviderPluginsManager()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// alle abonnierten PlugIns freigeben
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erzeugt ein vom Typ PluginType und setzt die Parameter
		/// </summary>
		public Provider CreateProvider(Parameter param, PluginType type)
		{
			// Provider erzeugen
			Provider provider = CreatePlugin(type, param, new object[0]) as Provider; // liefert immer eine INSTANZ vom Typ Provider
			// The manager's current Lin is copied into the provider when it is created. Setting
			// Lin later does not reach providers that already exist. If CreatePlugin returns
			// something that is not a Provider, the as-cast yields null and this line throws.
			provider.m_sLin = this.m_sLin;
			// Each provider's Started and Stopped events are re-raised as this manager's events,
			// with the provider wrapped in ProviderEventArgs.
			provider.Started += new EventHandler(provider_Started);
			provider.Stopped += new EventHandler(provider_Stopped);

			// Provider zurückgeben
			return provider;
		}

		/// <summary>
		/// Löscht den Provider aus der Liste der abonnierten PlugIns
		/// </summary>
		public void DestroyProvider(Provider provider)
		{
			// Unsubscribe before DestroyPlugin so the destroyed provider no longer reports through
			// this manager. A new delegate with the same target and method removes the earlier
			// one.
			provider.Started -= new EventHandler(provider_Started);
			provider.Stopped -= new EventHandler(provider_Stopped);
			DestroyPlugin(provider);
		}

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				// All ICollection members forward to the base PluginsCollection.
				return base.PluginsCollection.IsSynchronized;
			}
		}

		/// <summary>
		/// Gibt die Anzahl der abonnierten Provider-PlugIns zurück
		/// </summary>
		public int Count
		{
			get
			{
				return base.PluginsCollection.Count;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			base.PluginsCollection.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return base.PluginsCollection.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Liefert den Aufzähler für die Collection der abonnierten Provider-PlugIns
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return base.PluginsCollection.GetEnumerator();
		}

		#endregion

		#region	Eigenschaften

		/// <summary>
		/// gibt den LIN-String an oder legt ihn fest
		/// </summary>
		public string Lin
		{
			get
			{
				return m_sLin;
			}
			set
			{
				m_sLin = value;
			}
		}

		#endregion

		#region Ereignisweiterleitungen

		/// <summary>
		/// wurde gestartet
		/// </summary>
		private void provider_Started(object sender, EventArgs e)
		{
			// Subscriber exceptions are swallowed here, so they never reach the provider that
			// raised Started.
			try
			{
				if (this.Started != null)
				{
					Started(this, new ProviderEventArgs(sender as Provider));
				}
			}
			catch {}
		}

		/// <summary>
		/// wurde gestoppt
		/// </summary>
		private void provider_Stopped(object sender, EventArgs e)
		{
			try
			{
				if (Stopped != null)
				{
					Stopped(this, new ProviderEventArgs(sender as Provider));
				}
			}
			catch {}
		}

		#endregion
	} // class ProviderPluginsManager
} // namespace Siemens.OptiClient.Plugins.Providers
