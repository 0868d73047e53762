using System;
using System.Collections.Generic;
using Elmerio.MelvaLix;
using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.OptiClient.Hfa.Audio;
using Siemens.OptiClient.Hfa.Connection;
using Siemens.OptiClient.PhoneProviderUtils;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.Hfa
{
	// ----------------------------------------------------------------------
	/// <summary>
	/// Wrapper ohne TAPI: folgt den Gesprächen am Telefon selbst (Rufanforderung, Sprachverbindung,
	/// Hörer, gewählte Ziffern) und schaltet sie über das Telefon (Hörer, Zifferntasten). Funktionen
	/// der Anlage (Anrufschutz, Umleitungen) gibt es so nicht.
	/// </summary>
	public class CMergedStateWrapper : CMergedWrapper
	{
		/// <summary>
		/// Ausgehende Gespräche bekommen Nummern ab hier, eingehende die Ruf-Id des Telefons
		/// </summary>
		private const int FIRST_OUTGOING_LEG = 10000;

		private class CallLeg
		{
			public CallStates State;
			public Siemens.OptiClient.Hfa.Audio.TapiOrigin Origin;
			public string Number = "";
		}

		public override event OnConnected Connected = null;
		public override event OnDisconnected Disconnected = null;
		public override event System.EventHandler StateChanged = null;
		public override event System.EventHandler Completed = null;
		public override event OnFeaturesReply FeaturesReply = null;

		private States m_eState = States.NotStarted;
		private Dictionary<int, CallLeg> m_dictLegs = new Dictionary<int, CallLeg>();
		private int m_iNextOutgoingLeg = FIRST_OUTGOING_LEG;

		public CMergedStateWrapper( HfaProvider provider ) : base( provider )
		{
		}

		// ------------------------------------------------------------------
		#region Zustand

		public override States State
		{
			get { return m_eState; }
		}

		internal override bool IsConnected
		{
			get { return m_eState == States.InService; }
		}

		/// <summary>
		/// Das Telefon ist angemeldet oder nicht mehr; ohne Anmeldung enden alle Gespräche
		/// </summary>
		internal override void DoInService( bool bInService )
		{
			if ( bInService == IsConnected )
				return;

			m_eState = bInService ? States.InService : States.OutOfService;
			m_eMyState = bInService ? MyStates.Started : MyStates.Stopped;
			if ( !bInService )
				ClearLegs();
			if ( StateChanged != null ) StateChanged.Invoke( this, EventArgs.Empty );
			if ( bInService )
			{
				if ( Connected != null ) Connected.Invoke();
			}
			else if ( Disconnected != null )
			{
				Disconnected.Invoke();
			}
		}

		internal override void DoLineClosed()
		{
			DoInService( false );
		}

		/// <summary>
		/// Ohne TAPI gibt es keine Funktionen der Anlage
		/// </summary>
		internal override void DoFeaturesReply()
		{
			if ( FeaturesReply != null ) FeaturesReply.Invoke( false );
			if ( Completed != null ) Completed.Invoke( this, EventArgs.Empty );
		}

		public override void Stopp()
		{
			m_eMyState = MyStates.Stopping;
			DoInService( false );
			m_eState = States.NotStarted;
			m_eMyState = MyStates.Stopped;
		}

		public override bool IsFunctionAvailable( FeatureId eFeature ) { return false; }
		public override bool IsFunctionEnabled( FeatureId eFeature ) { return false; }
		public override bool IsFunctionChecked( FeatureId eFeature ) { return false; }
		public override bool FunctionCheck( FeatureId eFeature, string sParam ) { return false; }
		public override bool FunctionUncheck( FeatureId eFeature, string sParam ) { return false; }

		#endregion

		// ------------------------------------------------------------------
		#region Schalten über das Telefon

		/// <summary>
		/// Ein gerufenes Gespräch wird angenommen oder abgewiesen, ein anderes beendet; beides
		/// mit dem Hörer. Ein verbundenes Gespräch nimmt Ziffern an.
		/// </summary>
		public override int GetFunctions( int iCallLeg )
		{
			lock ( m_dictLegs )
			{
				CallLeg leg;
				if ( !m_dictLegs.TryGetValue( iCallLeg, out leg ) )
					return 0;
				switch ( leg.State )
				{
					case CallStates.Offered:
						return (int)( TapiCallFunctions.Accept | TapiCallFunctions.Clear );
					case CallStates.Connected:
						return (int)( TapiCallFunctions.Clear | TapiCallFunctions.Dtmf );
					case CallStates.Dialing:
						return (int)TapiCallFunctions.Clear;
					default:
						return 0;
				}
			}
		}

		internal override bool SetFunctions( int iTapiCallId, TapiCallFunctions efTapiCallFunctions, string sParam )
		{
			m_provider.QueueSendEnque( new SetTapiFunctionInfo( iTapiCallId, efTapiCallFunctions, sParam ) );
			return true;
		}

		public override bool SetFunction( int iTapiCallId, TapiCallFunctions efTapiCallFunctions, string sParam )
		{
			if ( !IsConnected )
				return false;
			switch ( efTapiCallFunctions )
			{
				case TapiCallFunctions.Accept:
					m_provider.QueueSendEnque( new HookChangeInfo( EvrovikClient.HookState.OffHook ) );
					return true;
				case TapiCallFunctions.Clear:
					m_provider.QueueSendEnque( new HookChangeInfo( EvrovikClient.HookState.OnHook ) );
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Die Ziffern gehen über die Zifferntasten des Telefons
		/// </summary>
		public override bool SendDtmf( int iTapiCallId, string sDigits )
		{
			if ( !IsConnected )
				return false;
			foreach ( char c in sDigits )
				m_provider.QueueSendEnque( new SendNumpadKeyInfo( c ) );
			return true;
		}

		/// <summary>
		/// Abheben, Ziffern wählen, mit der Auswahltaste bestätigen
		/// </summary>
		public override void CallCreate( string sNumber )
		{
			if ( !IsConnected )
				return;
			m_provider.QueueSendEnque( new HookChangeInfo( EvrovikClient.HookState.OffHook ) );
			foreach ( char c in sNumber )
				m_provider.QueueSendEnque( new SendNumpadKeyInfo( c ) );
			m_provider.QueueSendEnque( new SendMenuKeyInfo( EvrovikClient.MenuKey.Select ) );
		}

		#endregion

		// ------------------------------------------------------------------
		#region Ereignisse des Telefons (aus dem Provider)

		/// <summary>
		/// Das Telefon klingelt für die Ruf-Id; der Anzeigetext nennt den Anrufer
		/// </summary>
		internal void DoRingerRequest( string sCallId, string sDisplayName )
		{
			int iLeg;
			if ( !int.TryParse( sCallId, out iLeg ) )
				return;
			lock ( m_dictLegs )
			{
				if ( m_dictLegs.ContainsKey( iLeg ) )
					return;
				CallLeg leg = new CallLeg();
				leg.State = CallStates.Offered;
				leg.Origin = Siemens.OptiClient.Hfa.Audio.TapiOrigin.UndefinedIncoming;
				m_dictLegs[iLeg] = leg;
			}
			Report( iLeg );
			if ( sDisplayName.Length > 0 )
				m_provider.QueueReceivedEnque( new CallNameInfo( iLeg, sDisplayName ) );
		}

		/// <summary>
		/// Der Hörer wurde abgenommen oder aufgelegt; abheben ohne Ruf beginnt ein Gespräch,
		/// auflegen beendet alle
		/// </summary>
		internal void DoHook( bool bOffHook )
		{
			if ( !bOffHook )
			{
				ClearLegs();
				return;
			}
			int iLeg;
			lock ( m_dictLegs )
			{
				foreach ( CallLeg leg in m_dictLegs.Values )
				{
					if ( leg.State == CallStates.Offered || leg.State == CallStates.Dialing )
						return;
				}
				iLeg = m_iNextOutgoingLeg++;
				CallLeg legNew = new CallLeg();
				legNew.State = CallStates.Dialing;
				legNew.Origin = Siemens.OptiClient.Hfa.Audio.TapiOrigin.Outgoing;
				m_dictLegs[iLeg] = legNew;
			}
			Report( iLeg );
		}

		/// <summary>
		/// Eine gewählte Ziffer; ohne wählendes Gespräch beginnt das Wählen
		/// </summary>
		internal void DoNumPad( char cDigit )
		{
			int iLeg = FindLeg( CallStates.Dialing );
			if ( iLeg == 0 )
			{
				if ( FindLeg( CallStates.Connected ) != 0 || FindLeg( CallStates.Offered ) != 0 )
					return;
				DoHook( true );
				iLeg = FindLeg( CallStates.Dialing );
			}
			lock ( m_dictLegs )
			{
				m_dictLegs[iLeg].Number += cDigit;
			}
			Report( iLeg );
		}

		/// <summary>
		/// Die Sprachverbindung steht: das gerufene oder wählende Gespräch ist verbunden
		/// </summary>
		internal void DoSessionActive()
		{
			int iLeg = FindLeg( CallStates.Offered );
			if ( iLeg == 0 )
				iLeg = FindLeg( CallStates.Dialing );
			if ( iLeg == 0 )
				return;
			lock ( m_dictLegs )
			{
				m_dictLegs[iLeg].State = CallStates.Connected;
			}
			Report( iLeg );
		}

		/// <summary>
		/// Die Sprachverbindung ist beendet: das verbundene Gespräch auch
		/// </summary>
		internal void DoSessionClosed()
		{
			int iLeg = FindLeg( CallStates.Connected );
			if ( iLeg != 0 )
				EndLeg( iLeg );
		}

		#endregion

		private int FindLeg( CallStates eState )
		{
			lock ( m_dictLegs )
			{
				foreach ( KeyValuePair<int, CallLeg> pair in m_dictLegs )
				{
					if ( pair.Value.State == eState )
						return pair.Key;
				}
			}
			return 0;
		}

		private void ClearLegs()
		{
			List<int> listLegs;
			lock ( m_dictLegs )
			{
				listLegs = new List<int>( m_dictLegs.Keys );
			}
			foreach ( int iLeg in listLegs )
				EndLeg( iLeg );
		}

		private void EndLeg( int iLeg )
		{
			lock ( m_dictLegs )
			{
				CallLeg leg;
				if ( !m_dictLegs.TryGetValue( iLeg, out leg ) )
					return;
				leg.State = CallStates.Disconnected;
			}
			Report( iLeg );
			lock ( m_dictLegs )
			{
				m_dictLegs.Remove( iLeg );
			}
		}

		/// <summary>
		/// Meldet den Zustand des Gesprächs über die Queue des Providers
		/// </summary>
		private void Report( int iLeg )
		{
			CallLeg leg;
			lock ( m_dictLegs )
			{
				if ( !m_dictLegs.TryGetValue( iLeg, out leg ) )
					return;
			}
			string sInternational = leg.Number;
			try
			{
				sInternational = E164Convert.ToInternational( leg.Number, m_provider.DialupParam );
			}
			catch ( Exception ex )
			{
				Failure.DoException( ex, leg.Number );
			}
			m_provider.QueueReceivedEnque( new CallStateChangeInfo( iLeg, leg.State, leg.Origin, leg.Number, sInternational ) );
		}
	}
	// ----------------------------------------------------------------------
}
