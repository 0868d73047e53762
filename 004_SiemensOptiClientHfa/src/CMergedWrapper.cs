using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Hfa.Connection;
using Siemens.Runtime;
using Elmerio.OptiClient.HiPath.TapiWrapper;

namespace Siemens.OptiClient.Hfa
{
	// ----------------------------------------------------------------------
	/// <summary>
	/// abstrakte Basisklasse für die CTapiWrapper-Klassen für die Unterstützung paralleler TAPI-Schnittstellen
	/// </summary>
	public abstract class CMergedWrapper
	{
		#region Enums, Delegaten, Texte,...
		// ------------------------------------------------------------------
        /// <summary>
		/// Das Delegate für das Connected-Ereignis
		/// </summary>
		public delegate void OnConnected();

        /// <summary>
        /// Das Delegate für das Disconnected-Ereignis
        /// </summary>
        public delegate void OnDisconnected();

        // ------------------------------------------------------------------
        /// <summary>
        /// Das Delegate für das FeatuesReply-Ereignis
        /// </summary>
        public delegate void OnFeaturesReply( bool bAvail );

		// ------------------------------------------------------------------
		/// <summary>
		/// interner Verwendung der State-Enum
		/// </summary>
		public enum MyStates
		{
			/// <summary>
			/// Internal life cycle of a wrapper. Stopped is the starting value of m_eMyState;
			/// Starting and Stopping mark the steps between the two stable states.
			/// </summary>
			Stopped,
			Starting,
			Started,
			Stopping
		}
		
		// ------------------------------------------------------------------
		/// <summary>
		/// Status einer TAPI-Verbindung
		/// InService      : Leitung im Betrieb
		/// Started        : TAPI-Dll geladen
		/// TspNotFound    : Der Tapi-Service-Provider wurde nicht gefunden
		/// TspNotInit.    : Beim Starten ist ein Fehler aufgetreten
		/// NoMainWrapper  : Ein anderer Komponente benutzt die TAPI-Schnittstelle
		/// LoginRejected  : Login ist fehlgeschlagen
		/// NoObjectFromDll: in der TAPI-DLL gibt es ein Problem beim Anlegen von COM-Objekten
		/// Error          : Ein nicht definierten Fehler 
		/// OutOfService   : Ausfall der Verbindung zur Haupt-OCly 
		/// </summary>
		public enum States
		{
			/// <summary>
			/// Every failure state is negative, NotStarted is 0 and the working states are
			/// positive, so code can test the sign to tell failure from progress. InService is 9,
			/// not 2, so it is not the next step after Started.
			/// </summary>
			UnknownError = -9,
			PbxTypeNotSpecified = -8,
			NoObjectFromDll = -7,
			NoMainWrapper = -6,
			TspNotFound = -5,
			TspNotInitialised = -4,
			PbxTypeNotSupported = -3,
			LoginRejected = -2,
			OutOfService = -1,
			NotStarted = 0,
			Started = 1,
			InService = 9
		}
		// ------------------------------------------------------------------
		/// <summary>
		/// Ereignis, welches eintritt, wenn die Verbindung hergestellt ist.
		/// </summary>
		public abstract event OnConnected Connected;

		// ------------------------------------------------------------------
		/// <summary>
		/// Ereignis, welches eintritt, wenn das System nicht in Service ist (wenn der
		/// TSP nicht mehr erreichbar ist)
		/// </summary>
		public abstract event OnDisconnected Disconnected;

		// ------------------------------------------------------------------
		/// <summary>
		/// Ereignis, welches bei einem Statusübergang eintritt.
		/// </summary>
		public abstract event System.EventHandler StateChanged;

		// ------------------------------------------------------------------
		/// <summary>
		/// Ereignis, welches am Ende einer Operation einer TapiWrapper-Klasse eintritt.
		/// </summary>
		public abstract event System.EventHandler Completed;
		
		// ------------------------------------------------------------------
		/// <summary>
		/// Ereignis, welches beim Empfang der Antwort auf die Feature-Abfrage eintritt.
		/// </summary>
		public abstract event OnFeaturesReply FeaturesReply;

		// ------------------------------------------------------------------
		#endregion
		/// <summary>
		/// Der Provider auf den hier verwiesen wird
		/// </summary>
		protected HfaProvider m_provider;
		/// <summary>
		/// Der aktuelle Status der TAPI-Implementation (dieser Wert wird intern angepasst
		/// </summary>
		protected MyStates m_eMyState = MyStates.Stopped;

		/// <summary>
		/// These texts are read once when the class is first used, so a language change later does
		/// not reach them.
		/// </summary>
		protected static readonly string l_sInServiceText           = Lng.GetString( "MergedTapiWrapper", "stateInService.Text",         "TAPI Verbunden" );
		protected static readonly string l_sErrorLoginRejectedText  = Lng.GetString( "MergedTapiWrapper", "stateLoginRejected",          "Die Anmeldung der TAPI-Komponente konnte nicht durchgeführt werden" );
		protected static readonly string l_sErrorLoginRejectedTextCode = Lng.GetString( "MergedTapiWrapper", "stateLoginRejectedCode",      "Code: {0}" );
		protected static readonly string l_sErrorLoginRejectedSolution = Lng.GetString( "MergedTapiWrapper", "stateRejectectedSolution",    "Verfügbarkeit der TAPI-Schnittstelle für die benutzte Rufnummer im Kommunikationssystem überprüfen lassen." );
		protected static readonly string l_sErrorTspNotInitialisedText = Lng.GetString( "MergedTapiWrapper", "stateNotInitialised.Text",     "Beim Starten des Tapi-Service-Providers ist ein Fehler aufgetreten." );
		protected static readonly string l_sErrorTspNotInitialisedSolution = Lng.GetString( "MergedTapiWrapper", "stateTspNotInitialisedSolution50",  "Überprüfen Sie die Firewalleinstellungen der Komponente 'Siemens EvroVik' oder starten Sie den PC einmal neu.");
		/// <summary>
		/// Uses the key "stateStarted" with its own default text; the text returned depends on the
		/// language files.
		/// </summary>
		protected static readonly string l_sErrorNoInServiceText    = Lng.GetString( "MergedTapiWrapper", "stateStarted",                  "Die maximale Verbindungsdauer (Systemabfrage) wurde überschritten." );
		protected static readonly string l_sErrorNoInServiceSolution = Lng.GetString( "MergedTapiWrapper", "stateStartedSolution",          "Erreichbarkeit des Systems überprüfen oder Verfügbarkeit der TAPI-Schnittstelle für die benutzte Rufnummer im Kommunikationssystem überprüfen lassen." );
		/// <summary>
		/// Shares the key "stateStarted" with l_sErrorNoInServiceText, so both fields may end up
		/// with the same translated text, and only the default text tells them apart.
		/// </summary>
		protected static readonly string l_sErrorLineCloseReceivedText = Lng.GetString( "MergedTapiWrapper", "stateStarted",       "Das Kommunikationssystem hat die TAPI-Schnittstelle beendet. Das Schalten einiger Funktionen ist nicht mehr möglich."  );
		/// <summary>
		/// Shares "stateStartedSolution" with l_sErrorNoInServiceSolution in the same way.
		/// </summary>
		protected static readonly string l_sErrorLineCloseReceivedSolution = Lng.GetString( "MergedTapiWrapper", "stateStartedSolution",    "Die erneute Inbetriebnahme erfolgt automatisch. Bei weiteren Problemen bitte das Kommunikationssystem überprüfen lassen." );
		protected static readonly string l_sErrorUnknownText = Lng.GetString( "MergedTapiWrapper", "stateUnknownError.Text",               "Unbekannter Fehler" );
		protected static readonly string l_sOutOfService     = Lng.GetString( "MergedTapiWrapper", "stateOutOfService.Text",          "Der Tapi-Service-Provider hat die Verbindung verloren." );
		
		// ------------------------------------------------------------------
		#region Felder und Methoden
		// ------------------------------------------------------------------
		/// <summary>
		/// Ctor eines abstrakten TapiWrappers
		/// </summary>
		/// <param name="provider">Der Provider auf den hier verwiesen wird</param>
		protected CMergedWrapper( HfaProvider provider )
		{
			// Derived wrappers reach the provider through this field; the given value is stored
			// without a null check.
			m_provider = provider;
		}
        
		/// <summary>
		/// Die Stopp-Methode eines Wrappers
		/// </summary>
		public abstract void Stopp();
		
		/// <summary>
		/// Die Abfrage des derzeitigen Status der Schnittstelle
		/// </summary>
		public abstract States State { get; }

		/// <summary>
		/// A new wrapper starts with the handset on hook. The value is only stored here, and
		/// derived classes and callers set it.
		/// </summary>
		private bool m_bOnHook = true;
		/// <summary>
		/// die OnHook-Eigenschaft setzen/abfragen
		/// </summary>
		internal bool OnHook
		{
			get { return m_bOnHook; }
			set { m_bOnHook = value; }
		}

        /// <summary>
		/// Abfrage, ob die Leitung in Betrieb ist
		/// </summary>
		internal abstract bool IsConnected { get;}

		// ------------------------------------------------------------------
		/// <summary>
		/// Setzen der InService-Property im MessageBroker
		/// </summary>
		/// <param name="bInService"></param>
		internal abstract void DoInService( bool bInService );

		// ------------------------------------------------------------------
		/// <summary>
		/// Abarbeitung des Empfangs eines LineClose-Ereignisses
		/// </summary>
		internal abstract void DoLineClosed();

		// ------------------------------------------------------------------
		/// <summary>
		/// Abarbeitung des Empfangs eines GetFeaturesReply-Ereignisses
		/// </summary>
		internal abstract void DoFeaturesReply();

		// ------------------------------------------------------------------
		/// <summary>
		/// Funktion ist im System enabled
		/// </summary>
		/// <param name="eFeature">Feature-Id</param>
		/// <returns>true, wenn das Fearture grundsätzlich dem Nutzer zur Verfügung stehen kann</returns>
		public abstract bool IsFunctionAvailable( FeatureId eFeature );

		// ------------------------------------------------------------------
		/// <summary>
		/// Funktion sofort erreichbar
		/// </summary>
		/// <param name="eFeature">Feature-Id</param>
		/// <returns>true, wenn das Feature im System eingerichtet ist und derzeit benutzbar ist</returns>
		public abstract bool IsFunctionEnabled( FeatureId eFeature );

		// ------------------------------------------------------------------
		/// <summary>
		/// Ist die Funktion aktiv geschaltet
		/// </summary>
		/// <param name="eFeature">Die Feature-Id</param>
		/// <returns>true, wenn die Funktion gesetzt (ein) ist</returns>
		public abstract bool IsFunctionChecked( FeatureId eFeature );

		// ------------------------------------------------------------------
		/// <summary>
		/// Setzen einer Funktion
		/// </summary>
		/// <param name="eFeature">Die Feature-Id</param>
		/// <param name="sParam">Der Parameter für die Funktion</param>
		/// <returns>true wenn erfolgreich</returns>
		public abstract bool FunctionCheck( FeatureId eFeature, string sParam );

		// ------------------------------------------------------------------
		/// <summary>
		/// Löschen einer Funktion
		/// </summary>
		/// <param name="eFeature">Die Feature-Id</param>
		/// <param name="sParam">Der Parameter für die Funktion</param>
		/// <returns>true wenn erfolgreich</returns>
		public abstract bool FunctionUncheck( FeatureId eFeature, string sParam );

		//-------------------------------------------------------------
		/// <summary>
		/// Holen der Call-Funktions
		/// </summary>
		/// <param name="iCallLeg">Ref-Call</param>
		/// <returns>call-Funktionen</returns>
		public abstract int GetFunctions( int iCallLeg );
	
		// ------------------------------------------------------------------
        /// <summary>
		/// Schaltet die angegebenen Funktionen.
		/// </summary>
		/// <param name="iTapiCallId">Die Id des aktuellen Gesprächs</param>
		/// <param name="efTapiCallFunctions">Die gewünschte Funktion(en).</param>
		/// <param name="sParam">Der entsprechende string-Parameter (Zielrufnummer o.ä.)</param>
		/// <returns>true, falls der Aufruf erfolgreich ist</returns>
		internal abstract bool SetFunctions( int iTapiCallId, TapiCallFunctions efTapiCallFunctions, string sParam );
        
		//-------------------------------------------------------------
		/// <summary>
		/// Die gewünschten spezifischen Funktionen schalten
		/// </summary>
		/// <param name="iTapiCallId">Die gewünschte Call-Id</param>
		/// <param name="efTapiCallFunctions">Die gewünschte Funktion(en)</param>
		/// <param name="sParam">Der entsprechende string-Parameter (Zielrufnmmer o.ä.)</param>
		/// <returns>true, wenn die Funktion erfolgreich ausgeführt wurde, sonst false</returns>
		public abstract bool SetFunction( int iTapiCallId, TapiCallFunctions efTapiCallFunctions, string sParam ); 

		//-------------------------------------------------------------
		/// <summary>
		/// Senden von dtmf-Ziffern vom aktuellen Gespräch zur TAPI-Ebene, die zur Steuerung
		/// von Anrufbeantwortern o.ä. genutzt werden.
		/// </summary>
		/// <param name="iTapiCallId">Die ID des Gesprächs.</param>
		/// <param name="sDigits">Der String mit den dtmf-Ziffern.</param>
		/// <returns>true, wenn erfolgreich</returns>
		public abstract bool SendDtmf( int iTapiCallId, string sDigits );
		
		//-------------------------------------------------------------
		/// <summary>
		/// Methode zum Aktivieren der AddressId
		/// </summary>
		/// <param name="sNumber">Die beim Bauen der Connection anzugebende
		/// Zielrufnummer</param>
		public abstract void CallCreate( string sNumber ); 

		//-------------------------------------------------------------
		#endregion
	}
	// ----------------------------------------------------------------------
}
