/*
 * Keeps a set of deployment-status items in an XML file. The constructor loads the file through
 * XmlTransformer and records whether loading succeeded. Setters write values under fixed item keys
 * (date, time, name, type, status, software version and type, error), and getters read keys back
 * through GetWpItem. Save writes the transformer's content to the file name passed to the
 * constructor. Trace lines go out under category "DLCSD" only while Diagnostics.Trace.Active is
 * set.
 */
using System;
using Siemens.OptiClient.Dlc.Utils;

namespace Siemens.OptiClient.Dlc
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class StatusDocument
	{
		private string m_Filename = "";
		private XmlTransformer m_XmlTransformer;
		private bool m_bTraceVerbose;
		/// <summary>
		/// Starts true, but the constructor always overwrites it with the load result.
		/// </summary>
		private bool m_IsValid = true;

		public StatusDocument( string filename )
		{
			m_Filename = filename;
			// The verbose flag is read once here and only gates the creation trace.
			m_bTraceVerbose = TraceHelper.TraceVerbose;
			if (m_bTraceVerbose)
			{
				if(Diagnostics.Trace.Active)
				{
					TW("Create new StatusDocument");
				}
			}
			
			m_XmlTransformer = new XmlTransformer( m_Filename );
			// A failed load is not thrown; the transformer is still created and IsValid reports
			// the failure.
			m_IsValid = m_XmlTransformer.LoadXmlFile();
		}

		public bool IsValid()
		{
			return m_IsValid;
		}
		
		public void InitFileDeploymentStatus()
		{
			// One DateTime.Now read means date and time come from the same instant; the short
			// formats follow the current culture.
			DateTime datetime = DateTime.Now;
			if(Diagnostics.Trace.Active)
			{
				TW("Set deployment-date   : " + datetime.ToShortDateString());
			}
			m_XmlTransformer.SetValueOfItem( "file-deployment-date",   datetime.ToShortDateString() );
			if(Diagnostics.Trace.Active)
			{
				TW("Set deployment-time   : " + datetime.ToShortTimeString());
			}
			m_XmlTransformer.SetValueOfItem( "file-deployment-time",   datetime.ToShortTimeString() );
		}

		public void SetDeploymentDate( string date )
		{
			m_XmlTransformer.SetValueOfItem( "file-deployment-date", date );
		}

		public void SetDeploymentTime( string time )
		{
			m_XmlTransformer.SetValueOfItem( "file-deployment-time", time );
		}

		public void SetDeploymentFileName( string name )
		{
			m_XmlTransformer.SetValueOfItem( "file-deployment-name", name );
		}
		
		public void SetDeploymentType( string type )
		{
			if(Diagnostics.Trace.Active)
			{
				TW("Set deployment-type   : " + type);
			}
			m_XmlTransformer.SetValueOfItem( "file-deployment-type", type );
		}
		
		public void SetDeploymentStatus( string status )
		{
			if(Diagnostics.Trace.Active)
			{
				TW("Set deployment-status : " + status);
			}
			m_XmlTransformer.SetValueOfItem( "file-deployment-status", status );
		}

		public string GetDeploymentStatus()
		{
			// Reads the same key SetDeploymentStatus writes, so the value set there comes back
			// here.
			return m_XmlTransformer.GetWpItem( "file-deployment-status" );
		}
		
		public void SetSoftwareVersion( string version )
		{
			if(Diagnostics.Trace.Active)
			{
				TW("Set software-version  : " + version);
			}
			m_XmlTransformer.SetValueOfItem( "software-version", version );
		}
		
		public string GetSoftwareVersion()
		{
			return m_XmlTransformer.GetWpItem( "software-version" );
		}

        public void SetSoftwareType(string type)
        {
            if (Diagnostics.Trace.Active)
            {
                TW("Set software-type     : " + type);
            }
            m_XmlTransformer.SetValueOfItem("software-type", type);
        }

		
		public void SetError( string errorMsg)
		{
			if(Diagnostics.Trace.Active)
			{
				TW("Set Error             : " + errorMsg );
			}
			m_XmlTransformer.SetValueOfItem( "error", errorMsg );
		}

		
		public string GetContent()
		{
			return m_XmlTransformer.GetXmlDocAsString();
		}
		
		public void Save()
		{
			if(Diagnostics.Trace.Active)
			{
				// TWE and TWL bracket the save, suffixing " (E) " and " (L) " to mark entry and
				// leave.
				TWE("Save");
			}
			m_XmlTransformer.SaveContentToFile( m_Filename );
			if(Diagnostics.Trace.Active)
			{
				TWL("Save");
			}
		}
		
		#region Trace
		private void TWL(string sText)
		{
			TW(sText + " (L) ");
		}

		private void TWE(string sText)
		{
			TW(sText + " (E) ");
		}
		
		private void TW(string sText)
		{
			// TW checks Trace.Active itself, so the callers' checks only skip building the message
			// string.
			if(Diagnostics.Trace.Active)
			{
				Diagnostics.Trace.WriteLine(sText,"DLCSD");
			}
		}
		#endregion
	}
}
