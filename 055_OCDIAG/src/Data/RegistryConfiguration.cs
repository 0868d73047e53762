using System;
using System.Diagnostics;
using Microsoft.Win32;
using OCDIAG.Forms;
using OCDIAG.Utils;
using OCDIAG.Data;
using System.Windows.Forms;
using System.IO;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{
	public class RegistryConfiguration : ITraceConfiguration
	{

		private string _regRootKey;
		private string _regEvroVikSciKey;
		private RegistryUtils _registryHandlerODC = null;
		private RegistryUtils _registryHandlerMSI = null;
		private RegistryUtils _registryHandlerEXTENS = null;
		private RegistryUtils _registryHandlerEVROVIK = null;
		private RegistryUtils _registryHandlerSCI = null;
		private RegistryUtils _registryHandlerDLC = null;
		
		/// <summary>
		/// Null arguments select the current-user hive for the ODC, MSI, EvroVik and SCI handlers;
		/// regKey and regEvroVikKey are stored as given and used as subkey paths by every read and
		/// write.
		/// </summary>
		public RegistryConfiguration(String regKey, String regODC, String regMSI, string regEvroVikKey, string regEvroVikSci)
		{

			if (regODC != null)
				_registryHandlerODC = new RegistryUtils(regODC);
			else
				_registryHandlerODC = new RegistryUtils("CurrentUser");

			if (regMSI != null)
				_registryHandlerMSI = new RegistryUtils(regMSI);
			else
				_registryHandlerMSI = new RegistryUtils("CurrentUser"); 
			

			// The extensions and DLC handlers always use the current-user hive and are not
			// affected by the constructor arguments.
			_registryHandlerEXTENS = new RegistryUtils("CurrentUser");
			if (regEvroVikSci != null)
			{
				_registryHandlerEVROVIK = new RegistryUtils(regEvroVikSci);
				_registryHandlerSCI = new RegistryUtils(regEvroVikSci);
			}
			else
			{			
				_registryHandlerEVROVIK = new RegistryUtils("CurrentUser");
				_registryHandlerSCI = new RegistryUtils("CurrentUser");
			}

			_registryHandlerDLC = new RegistryUtils("CurrentUser");

			// This overwrites the EvroVik handler chosen above, so EvroVik settings always go to
			// the current-user hive whatever regEvroVikSci holds.
			_registryHandlerEVROVIK = new RegistryUtils("CurrentUser");


			_regRootKey = regKey;
			_regEvroVikSciKey = regEvroVikKey;
		}

		/// <summary>
		/// Switches the ODC, MSI, EvroVik and SCI handlers to the current-user hive; the extensions
		/// and DLC handlers are left unchanged.
		/// </summary>
		public void SetCurrentUserRegistry() {
			_registryHandlerODC = new RegistryUtils("CurrentUser");
			_registryHandlerMSI = new RegistryUtils("CurrentUser");
			_registryHandlerEVROVIK = new RegistryUtils("CurrentUser");
			_registryHandlerSCI = new RegistryUtils("CurrentUser");
		}

		/// <summary>
		/// Every setter calls this after writing so the informer reloads the registry values it
		/// shows.
		/// </summary>
		public void update()
		{
			TraceConfigurationInformer.getInstance().refreshContent();
		}
		

		#region isInstalled
		/// <summary>
		/// Always reports installed; callers get no real check from this method.
		/// </summary>
		public bool isInstalled()
		{
		return true;
		}
		#endregion

		// Check if Trace is activated
		public bool isTraceOn()
		{
				bool trace = false;
				try
				{
					
					
					// Only the exact string "1" counts as on; a missing value, any other value or
					// a read exception gives false.
					String value = _registryHandlerODC.Read(_regRootKey,"WriteToFile");
					if (value != null)
					{
						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}

		// Check if tracing of extensions is activated (UCI and USD means OLK extensions).
		public bool isTraceOnExtens()
		{
			try
			{
				// The value name depends on the extension log type, so the same name must be used
				// here and in the setters or on and off will not match.
				String isOldLogType =  MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile": "WriteLog";
				

				String value = _registryHandlerEXTENS.Read(_regRootKey,isOldLogType);
				if (value != null)
				{
					if (value.Equals(1+""))
						return true;
					else if(value.Equals("0"))
						return false;
						
				}
				
			}
			catch(Exception ex)
			{
				
			}
			// Unlike the other checks, a missing value, an unknown value or a read exception
			// reports tracing as on; only an explicit "0" gives false.
			return true;
		}

		// Check if tracing of EvroVik is activated
		public bool isTraceOnEvroVik()
		{
			bool trace = false;
			try
			{
		
		   // EvroVik and SCI flags live under the separate EvroVik key, not under the root key.
		   String value = _registryHandlerEVROVIK.Read(_regEvroVikSciKey,"WriteToFile");
		   if (value != null)
		   {
			if (value.Equals(1 + ""))
				{
				trace = true;
				}
						
		   }
				
			}
			catch(Exception ex)
			{
			}
			return trace;
		}

		// Check if tracing of the SCI component of EvroVik is activated
		public bool isTraceOnSci()
		{
			bool trace = false;
			try
			{
		
		   String value = _registryHandlerSCI.Read(_regEvroVikSciKey,"SciTrace");
		   if (value != null)
		   {
			if (value.Equals(1 + ""))
				{
				trace = true;
				}
						
		   }
				
			}
			catch(Exception ex)
			{
			}
			return trace;
		}

		// Check if Trace is activated
		public bool isTraceCitrixICAChannelOn()
		{
				bool trace = false;
				try
				{
					
					
					String value = _registryHandlerODC.Read(_regRootKey,"ICATrace");
					if (value != null)
					{
						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}

		// Check if DLC verbose trace is activated
		public bool isVerboseTraceOn()
		{
				bool trace = false;
				try
				{
					
					
					String value = _registryHandlerDLC.Read(_regRootKey,"DlcTraceVerbose");
					if (value != null)
					{
						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}

		// Check if DLC XML content trace is activated
		public bool isXmlContentTraceOn()
		{
				bool trace = false;
				try
				{
					
					
					String value = _registryHandlerDLC.Read(_regRootKey,"DLCTraceXMLContent");
					if (value != null)
					{
						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}


		// Check if XSLT verbose trace is activated
		public bool isTransformVerboseTraceOn()
		{
				bool trace = false;
				try
				{
					
					
					String value = _registryHandlerDLC.Read(_regRootKey,"DLCTransformTraceVerbose");
					if (value != null)
					{
						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}
		

		// Activates the general Trace and set update flag
		public void setTraceOn()
		{
			// The last argument is true for root-key values and false for EvroVik-key values; keep
			// that pairing when adding new settings.
			_registryHandlerODC.Write(_regRootKey, "WriteToFile", 1,true);

			// The WebViewer key is written directly as well because the web provider starts before
			// the trace configuration stores its values; both places must stay in step, and
			// setTraceOff mirrors this.
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\Siemens\\OpenScape\\WebViewer\\Trace", "WriteToFile", 1, RegistryValueKind.DWord); //This value is needed because the WebProvider starts before the Traceconfig saves the values

			update();
			
		}

		// Activates Trace of the OLK-Extensions and set update flag
		public void setTraceOnExtens()
		{
			String isOldLogType =  MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile": "WriteLog";
			_registryHandlerEXTENS.Write(_regRootKey, isOldLogType, 1, true);
			update();
		}

		// Activates Trace of EvroVik
		public void setTraceOnEvroVik()
		{
			_registryHandlerEVROVIK.Write(_regEvroVikSciKey, "WriteToFile", 1, false);
			update();
		}

		// Activates Trace of the Sci component of EvroVik
		public void setTraceOnSci()
		{
			_registryHandlerSCI.Write(_regEvroVikSciKey, "SciTrace", 1, false);
			update();
		}
		
		// Activates Trace of the Citrix ICA channel
		public void setTraceCitrixICAChannelOn()
		{
			_registryHandlerODC.Write(_regRootKey, "ICATrace", 1,true);
			update();
		}

		// Activates verbose Trace of the DLC 
		public void setTraceVerboseOn()
		{
			_registryHandlerDLC.Write(_regRootKey, "DlcTraceVerbose", 1,true);
			update();
		}

		// Activates Trace of the XML content of the DLC responses
		public void setTraceXmlContentOn()
		{
			_registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContent", 1,true);
			update();
		}
		
		// Activates verbose Trace of the XSLT transformation
		public void setTraceTransformVerboseOn()
		{
			_registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbose", 1,true);
			update();
		}
		
		// Deactivates the general Trace
		public void setTraceOff()
		{
			_registryHandlerODC.Write(_regRootKey, "WriteToFile", 0,true);

			Registry.SetValue("HKEY_CURRENT_USER\\Software\\Siemens\\OpenScape\\WebViewer\\Trace", "WriteToFile", 0, RegistryValueKind.DWord); //This value is needed because the WebProvider starts before the Traceconfig saves the values
			
			update();
		}
		
		// Deactivates the trace of the OLK-Extensions
		public void setTraceOffExtens()
		{
			String isOldLogType = MainForm.isOldLogTypeOLKExtensions() ? "WriteToFile": "WriteLog";
			_registryHandlerEXTENS.Write(_regRootKey, isOldLogType, 0,true);
			update();
		}

		// Deactivates the trace of EvroVik
		public void setTraceOffEvroVik()
		{
			_registryHandlerEVROVIK.Write(_regEvroVikSciKey, "WriteToFile", 0, false);
			update();
		}

		// Deactivates the trace of the Sci component of EvroVik
		public void setTraceOffSci()
		{
			_registryHandlerSCI.Write(_regEvroVikSciKey, "SciTrace", 0, false);
			update();
		}
		
		// Deactivates the trace of the Citrix ICA channel
		public void setTraceCitrixICAChannelOff()
		{
			_registryHandlerODC.Write(_regRootKey, "ICATrace", 0,true);
			update();
		}
		
		// Deactivates the verbose trace of the DLC
		public void setTraceVerboseOff()
		{
			_registryHandlerDLC.Write(_regRootKey, "DlcTraceVerbose", 0,true);
			update();
		}
		
		// Deactivates the trace of the XML content of the DLC responses
		public void setTraceXmlContentOff()
		{
			_registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContent", 0,true);
			update();
		}
		
		// Deactivates the verbose trace of the XSLT Transformation
		public void setTraceTransformVerboseOff()
		{
			_registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbose", 0,true);
			update();
		}
		
		// Sets the path for the OCDIAG Trace 
		public void setTracePath(String path)
		{
			try
			{
				_registryHandlerODC.Write(_regRootKey, "PathFile", path,true);

				// Mirrors the path into the WebViewer key for the same start-order reason as
				// setTraceOn; any exception here is swallowed, so a failed write is not reported.
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\Siemens\\OpenScape\\WebViewer\\Trace", "PathFile", path, RegistryValueKind.String); //This value is needed because the WebProvider starts before the Traceconfig saves the values

				update();
				
			}
			catch(Exception ex)
			{
			}
		}

		// Sets the path for the OLK-Extensions trace 
		public void setTracePathExtens(String path)
		{
			try
			{
				_registryHandlerEXTENS.Write(_regRootKey, "PathFile", path,true);
				update();
			}
			catch(Exception ex)
			{
			}
		}

		// Sets the path for the EvroVik trace 
		public void setTracePathEvroVik(String path)
		{
			try
			{
				_registryHandlerEVROVIK.Write(_regEvroVikSciKey, "PathFile", path,false);
				update();
			}
			catch(Exception ex)
			{
			}
		}

		// Sets the path for the Sci trace 
		public void setTracePathSci(String path)
		{
			try
			{
				_registryHandlerSCI.Write(_regEvroVikSciKey, "SciPathFile", path,false);
				update();
			}
			catch(Exception ex)
			{
			}
		}
		
		// Sets the XML content trace path
		public void setDLCTraceXMLContentPath(String path)
		{
			try
			{
				_registryHandlerDLC.Write(_regRootKey, "DLCTraceXMLContentPath", path,true);
				update();
			}
			catch(Exception ex)
			{
			}
		}
		
		// Sets the verbose XSLT trace path
		public void setDLCTransformTraceVerbosePath(String path)
		{
			try
			{
				_registryHandlerDLC.Write(_regRootKey, "DLCTransformTraceVerbosePath", path,true);
				update();
			}
			catch(Exception ex)
			{
			}
		}
		
		// Check if MSI-Trace is activated
		public bool isMSITraceOn()
		{
				bool trace = false;
				try
				{
					String value = _registryHandlerMSI.Read(_regRootKey,"MSITrace");


					if (value != null)
					{

						if (value.Equals(1 + ""))
						{
							trace = true;
						}
						
					}
				
				}
				catch(Exception ex)
				{
				
				}
				return trace;
		}

		// Activates MSI-Trace
		public void setMSITraceOn()
		{
			_registryHandlerMSI.Write(_regRootKey, "MSITrace", 1,true);
			update();
		}

		// Deactivates MSI-Tracer
		public void setMSITraceOff()
		{
			_registryHandlerMSI.Write(_regRootKey, "MSITrace", 0,true);
			update();
		}

		// Sets the path for the MSI-Trace
		public void setMSITraceFile(String file)
		{
				// The file name is appended directly, so file must end with a separator; for
				// example "C:\Trace\" gives "C:\Trace\MSI.txt". Unlike most setters, this does not
				// call update.
				_registryHandlerMSI.Write(_regRootKey,"MSITraceFile",file+"MSI.txt",true);
			
		}
		
		// Sets the path for the EvroVik-Trace
		public void setEvroVikTraceFile(String file)
		{
				// Unlike setSciTraceFile, no file name is appended here, and update is not called.
				_registryHandlerEVROVIK.Write(_regEvroVikSciKey, "PathFile", file,false);
			
		}

		// Sets the path for the Sci-Trace
		public void setSciTraceFile(String file)
		{
				// Appends "SCITrace.txt" the same way setMSITraceFile appends "MSI.txt".
				_registryHandlerSCI.Write(_regEvroVikSciKey, "SciPathFile", file+"SCITrace.txt",false);
			
		}

		// Gets the path of the OCDIAG trace
		public String getTracePath()
		{

			
			String tracePath = _registryHandlerODC.Read(_regRootKey, "PathFile");
		

		// An empty string and a missing value both give null, so callers only need to check for
		// null.
		if (!(string.IsNullOrEmpty(tracePath) ))
		{
				return tracePath;
			}
			
			return null;
           
		}
		
		// Gets the path of the OLK-Extensions trace
		public String getTracePathExtens()
		{
			String tracePath = _registryHandlerEXTENS.Read(_regRootKey, "PathFile");
		

		if (!(string.IsNullOrEmpty(tracePath) ))
		{
				return tracePath;
			}
			
			return null;
           
		}

		// Gets the path of the EvroVik trace
		public String getTracePathEvroVik()
		{
			String tracePath = _registryHandlerEVROVIK.Read(_regEvroVikSciKey, "PathFile");
		

		if (!(string.IsNullOrEmpty(tracePath) ))
		{
				return tracePath;
			}
			
			return null;
           
		}

		// Gets the path of the Sci trace
		public String getTracePathSci()
		{
			String tracePath = _registryHandlerSCI.Read(_regEvroVikSciKey, "SciPathFile");
		

		if (!(string.IsNullOrEmpty(tracePath) ))
		{
				return tracePath;
			}
			
			return null;
           
		}

		

		// Sets after what time files are deleted
		public void setDeleteFilesAfterXDays(int days)
		{
			
				_registryHandlerODC.Write(_regRootKey , "DeleteXDaysOldFiles", days ,true);
				update();
			
		}

		// Sets after what time files are deleted of Extens
		public void setDeleteFilesAfterXDaysExtens(int days)
		{
			
				_registryHandlerEXTENS.Write(_regRootKey , "DeleteXDaysOldFiles", days ,true);
				update();
			
		}


		// Gets after what time files are deleted
		public int getDeleteFilesAfterXDays()
		{
			// -1 means the value is not set. A value that is not numeric throws from
			// Convert.ToInt32 and is not caught here.
			int days = -1;
				
			String filesDeleted = _registryHandlerODC.Read(_regRootKey, "DeleteXDaysOldFiles");
					
			if (!(string.IsNullOrEmpty(filesDeleted) ))
			{
				days = Convert.ToInt32(filesDeleted);
				
				return  days;
			}
			
			return  days;
		}
		
		// Gets after what time files are deleted of Extens
		public int getDeleteFilesAfterXDaysExtens()
		{
			int days = -1;
				
			String filesDeleted = _registryHandlerEXTENS.Read(_regRootKey, "DeleteXDaysOldFiles");
					
			if (!(string.IsNullOrEmpty(filesDeleted) ))
			{
				days = Convert.ToInt32(filesDeleted);
				
				return  days;
			}
			
			return  days;
		}



		#region setTraceLevel
		public void setTraceLevel(String level)
		{
			_registryHandlerODC.Write(_regRootKey,"level", level,true);
		
			update();
			
		}
		#endregion
		

		#region getTraceLevel
		/// <summary>
		/// Gets the actual configuration level
		/// </summary>
		/// <returns>[DEBUG,ERROR,INFO,FATAL,WARN] or '?'</returns>
		public String getTraceLevel()
		{

			// init the return var
			String configLevel = "?";
			// read the value from registry
			String level = _registryHandlerODC.Read(_regRootKey,"level");
			// check if the value was found and if so convert it to upper case
		if (!(string.IsNullOrEmpty(level) ))
			{
				// Upper-casing lets a stored "debug" match "DEBUG"; an unset value gives "?".
				level = level.ToUpper();
			configLevel = level;
			}
			// return the value from registry or '?'
			return configLevel;
		}
		
		#endregion getTraceLevel

		#region getAmountOfFile
		/// <summary>
		/// Gets the amount of files
		/// </summary>
		/// <returns>int</returns>
		public int getAmountOfFile()
		{
			// -1 means not set; the count, size and retention getters all use this convention.
			int anzFiles = -1;
				
			String files = _registryHandlerODC.Read(_regRootKey, "Files");
					
			if (!(string.IsNullOrEmpty(files) ))
			{
				anzFiles = Convert.ToInt32(files);
				
				return  anzFiles;
			}
			
			return  anzFiles;
		}
		#endregion 

		#region getAmountOfFileExtens
		/// <summary>
		/// Gets the amount of exten files
		/// </summary>
		/// <returns>Int</returns>
			
		public int getAmountOfFileExtens()
		{
			int anzFiles = -1;
				
				String files = _registryHandlerEXTENS.Read(_regRootKey, "Files");
					
			if (!(string.IsNullOrEmpty(files) ))
			{
				anzFiles = Convert.ToInt32(files);
				
				return  anzFiles;
			}
			
			return  anzFiles;
		}
		#endregion

		#region setAmountOfFile
		/// <summary>
		/// Sets the amount of files
		/// </summary>
		/// <param name="amount">Amount</param>
		public void setAmountOfFile(int amount)
		{
			if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "Files", amount,true);
				update();
			}
			
	}
	#endregion 
		
		#region setAmountOfFileExtens
		/// <summary>
		///Sets the amount of exten files
		/// </summary>
		/// <param name="amount">Amount</param>
		public void setAmountOfFileExtens(int amount)
		{
			if (_registryHandlerEXTENS != null)
			{
				_registryHandlerEXTENS.Write(_regRootKey, "Files", amount,true);
				update();
			}
			
		}
		#endregion 


		#region getMaxFileSize
		/// <summary>
		/// Gets the max size for a file
		/// </summary>
		/// <returns>int</returns>
		public int getMaxFileSize()
		{
			int maxSize = -1;
				
			String files = _registryHandlerODC.Read(_regRootKey, "MaxFileSize");
					
			if (!(string.IsNullOrEmpty(files) ))
			{
				maxSize = Convert.ToInt32(files);
				
				return  maxSize;
			}
			
			return  maxSize;
		}
		#endregion 
		
		#region getMaxFileSizeExtens
		/// <summary>
		/// Gets the max size for a exten file
		/// </summary>
		/// <returns>int</returns>
		public int getMaxFileSizeExtens()
		{
			int maxSize = -1;
				
				String files = _registryHandlerEXTENS.Read(_regRootKey, "MaxFileSize");
					
			if (!(string.IsNullOrEmpty(files) ))
			{
				maxSize = Convert.ToInt32(files);
				
				return  maxSize;
			}
			
			return  maxSize;
		}
		#endregion

		#region setMaxFileSize
		/// <summary>
		/// Sets the max size for a file
		/// </summary>
		/// <param name="size">File size</param>
		public void setMaxFileSize(int size)
		{
			if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "MaxFileSize", size,true);
				update();
			}
			
		}
		#endregion 
		
		#region setMaxFileSizeExtens
		/// <summary>
		/// Sets the max size for a exten file
		/// </summary>
		/// <param name="size">File size</param>
		public void setMaxFileSizeExtens(int size)
		{
			if (_registryHandlerEXTENS != null)
			{
				_registryHandlerEXTENS.Write(_regRootKey, "MaxFileSize", size,true);
				update();
			}
			
		}

		#endregion


		#region setShowThreadInfoOn
		/// <summary>
		/// enables ThreadInfo in logfiles
		/// </summary>
		public void setShowThreadInfoOn()
		{
			
			
if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "showThreadInfo", 1,true);
				update();
			}
		}
		#endregion

		#region setShowThreadInfoOff
		/// <summary>
		/// sets ThreadInfo in logfiles To Off
		/// </summary>
		public void setShowThreadInfoOff()
		{
			if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "showThreadInfo", 0,true);
				update();
			}
		}

		#endregion

		#region isShowThreadInfoOn
		/// <summary>
		/// checks if valiable is on or off
		/// </summary>
		public Boolean isShowThreadInfoOn()
		{
			Boolean isOn=false;
			
			String isOnValue = _registryHandlerODC.Read(_regRootKey, "showThreadInfo");


			

			// Values other than "0" or "1" also give false.
			if ((!string.IsNullOrEmpty(isOnValue) ))
			{
				if (isOnValue.Equals(Convert.ToString(0)))
				{
					isOn = false;
				}
				else if (isOnValue.Equals(Convert.ToString(1)))
				{
					isOn = true;
				}
						
			}
			else
			{
				isOn = false; //No yet set to on before
			}
			
			return isOn;
		}

		#endregion 
		
		#region setUseContextOn
		/// <summary>
		/// enables context in logfiles
		/// </summary>
		public void setUseContextOn()
		{
			
			
if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "useContext", 1,true);
				update();
			}
		}
		#endregion

		#region setUseContextOff
		/// <summary>
		/// sets context in logfiles To Off
		/// </summary>
		public void setUseContextOff()
		{
			if (_registryHandlerODC != null)
			{
				_registryHandlerODC.Write(_regRootKey, "useContext", 0,true);
				update();
			}
		}

		#endregion

		#region isUseContextOn
		/// <summary>
		/// checks if valiable is on or off
		/// </summary>
		public Boolean isUseContextOn()
		{
			Boolean isOn=false;
			
			String isOnValue = _registryHandlerODC.Read(_regRootKey, "useContext");


			

			if ((!string.IsNullOrEmpty(isOnValue) ))
			{
				if (isOnValue.Equals(Convert.ToString(0)))
				{
					isOn = false;
				}
				else if (isOnValue.Equals(Convert.ToString(1)))
				{
					isOn = true;
				}
						
			}
			else
			{
				isOn = false; //No yet set to on before
			}
			
			return isOn;
		}

		#endregion 
	}
}
