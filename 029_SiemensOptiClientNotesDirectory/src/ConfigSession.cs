using System;
using System.Collections.Specialized;
using System.Collections;
using Dalvoro.LotusNotes.Directory;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// Holds one Notes session for the whole process, plus the database lists read through it. The
	/// lists are cached per server and path. Changing either ini setting throws away the session
	/// and both caches.
	/// </summary>
	internal sealed class ConfigSession
	{
		static ConfigSession _instance;
		static object _instanceLock = new object();

		/// <summary>
		/// Allows a single instance of the ConfigSession class to be created
		/// </summary>
		public static ConfigSession Instance
		{
			get 
			{
				// Thread-Safe + Singleton + Lazy Loaded: Double checked locking pattern
				if(_instance == null)
				{
					lock(_instanceLock)
					{
						if(_instance == null)
						{
							ConfigSession newinstance = new ConfigSession();
							// The barrier stops the constructor's writes from being moved after
							// the publish below. A thread that reads _instance without taking the
							// lock therefore never sees a partly built object.
							System.Threading.Thread.MemoryBarrier();
							_instance = newinstance;
						}
					}
				}
				return _instance;
			}
		}

		object _sessionLock = new object();
		Session _session;
		Hashtable _databaseCache = new Hashtable();
		Hashtable _databasePathCache = new Hashtable();

		bool _useCustomIni;
		string _customIniPath;

		/// <summary>
		/// Private default constructor
		/// </summary>
		private ConfigSession()
		{
		}
		
		/// <summary>
		/// Creates the session (thread-safe)
		/// </summary>
		/// <returns></returns>
		public Session GetSession()
		{
			if(_session == null)
			{
				lock(_sessionLock)
				{
					// this should work, because, - due to Thread.MemoryBarrier() - it should be garaneed,
					// that in case of _session is already created, the full initilaization has been done before
					if(_session == null)
					{
						Session newsession;
						// Without a custom ini, a null ini path is passed. The cast gives that
						// null the string type for overload resolution.
						if (_useCustomIni)
	                        newsession = new Session(_customIniPath);
						else
							newsession = new Session((string) null);

                        System.Threading.Thread.MemoryBarrier();
                        _session = newsession;				    
					}
				}
			}

			return _session;
		}

		/// <summary>
		/// Sets use of notes.ini like a config-file
		/// </summary>
		public bool UseCustomIni 
		{
			set
			{
                try
                {
                    _useCustomIni = value;    
                    // The session is dropped together with its cached lists. The next GetSession
                    // opens a new session with the changed setting.
                    TerminateSession();                
                }
                catch(Exception ex)
                {
                    T.W("teste" + ex);
                }
				
			}
			get
			{
				return _useCustomIni;
			}
		}

		/// <summary>
		/// Path to custom ini-file
		/// </summary>
		public string CustomIniPath
		{
			set
			{
				_customIniPath = value;
				TerminateSession();
			}
			get
			{
				return _customIniPath;
			}
		}

		/// <summary>
		/// Closes current seesion
		/// </summary>
		public void TerminateSession()
		{
			// This is the same lock that GetSession takes to create the session, so creation and
			// disposal do not interleave.
			lock(_sessionLock)
			{
				if(_session != null)
				{
					_session.Dispose();
					_session = null;
				}
			}

			// The cached lists were read through the old session and are cleared with it.
			lock(_databaseCache.SyncRoot)
			{
				_databaseCache.Clear();
			}

			lock(_databasePathCache.SyncRoot)
			{
				_databasePathCache.Clear();
			}
		}

		/// <summary>
		/// Gets a list of all databases of the path that are registered for usage
		/// </summary>
		/// <param name="serverName">name of the server</param>
		/// <param name="path">path to database including "Data"</param>
		/// <returns>File name as KEY, Title as VALUE. If the session does not exists or no data was found the method returns an empty collection.</returns>
		public System.Collections.Specialized.NameValueCollection GetDatabases(string serverName, string path)
		{
			lock(_databaseCache.SyncRoot)
			{
				// The key is the server name (empty when null) directly followed by the path. For
				// example, "srv1" and "apps\" give "srv1apps\".
				string key = (serverName!=null) ? serverName : string.Empty;
				key += path;

				// THIS is operating on the server and therefore slow for every server

				NameValueCollection databases = _databaseCache[key] as NameValueCollection;
				// Only an open session is queried. This method never opens one itself, so
				// GetSession must have run first.
				if(databases == null && _session != null)
				{
					databases = _session.GetAllDatabases(serverName, path);
					_databaseCache.Add(key, databases);
				}

				return databases;
			}
		}

		/// <summary>
		/// Gets a list of all database paths for the given notes server
		/// </summary>
		/// <param name="serverName">Name of the server (if null or zero length the local machine will be used)</param>
		/// <returns>A sting[] of notes server paths. If there is no notes session active or no servers are found the otuput will be and empty sting[].</returns>
		public string[] GetDatabasePaths(string serverName)
		{
			lock(_databasePathCache.SyncRoot)
			{
				string key = (serverName!=null) ? serverName : string.Empty;
				string[] dbPaths = _databasePathCache[key] as string[];
				if(dbPaths == null  && _session!=null)
				{
					dbPaths = _session.GetAllDbFilePath(serverName);
					_databasePathCache[key] = dbPaths;
				}
				return dbPaths;
			}
		}
	}
}
