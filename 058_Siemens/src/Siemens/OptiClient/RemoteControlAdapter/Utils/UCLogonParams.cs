/*
 * Holds the UC server connection settings in a lazily created singleton guarded by a lock.
 * getUCLogonParams fills the instance from the ProfessionalService logon parameters, or, if those
 * are unavailable, from the client configuration through OdcHelper. When both sources fail, the
 * instance is dropped and null is returned, so a later call tries again. The getters return the
 * fields exactly as that load left them.
 */
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.ProfessionalService;
using System;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.RemoteControlAdapter.Utils;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
  /// <summary>
  /// Represents an UC Logon Paramter set. Use Singleton Class.
  /// </summary>
  public class UCLogonParams
  {
    private static ILogger log = LoggerFactory.GetCurrentClassLogger(LogCategory.CATEGORY);

    // Config Key s
    private const String CONFIG_KEY_PORT = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/port";
    private const String CONFIG_KEY_USEHTTPS = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/usehttps"; 
    private const String CONFIG_KEY_SERVER = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/server";
    private const String CONFIG_KEY_PWD = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/password";
    private const String CONFIG_KEY_USESTANDARDPROXY = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/usestandardproxy";

    // Singleton
    private static object locker = new object();
    /// <summary>
    /// Created by getUCLogonParams and set back to null whenever init fails.
    /// </summary>
    private static UCLogonParams INSTANCE = null;

    private int port;
    private bool useHttps;
    private string server;
    private string userId = null;
    private string password;
    private bool useStandardProxy;
    private bool singleSignOn;

    private UCLogonParams() { }

    /// <summary>
    /// gets the UcLogonParams singleton.
    /// </summary>
    /// <returns>UCLogonParams singleton</returns>
    public static UCLogonParams getUCLogonParams()
    {
      // The lock ensures that concurrent first calls create and initialize only one instance.
      // Callers must handle a null result when neither source is usable.
      lock (locker)
      {
        if (INSTANCE == null)
        {
          INSTANCE = new UCLogonParams();

          if (!INSTANCE.init())
          {
            INSTANCE = null;
          }

        }
      }
      return INSTANCE;
    }

    /// <summary>
    /// gets the Portnumber for the UC Server.
    /// </summary>
    /// <returns></returns>
    public int getPort()
    {
      return this.port;
    }

    /// <summary>
    /// returns the usehttps flag.
    /// </summary>
    /// <returns></returns>
    public bool getUseHttps()
    {
      return this.useHttps;
    }

    /// <summary>
    /// gets the UC Server 
    /// </summary>
    /// <returns></returns>
    public string getServer()
    {
      return server;
    }

    /// <summary>
    /// Gets UserId (SymUserId).
    /// </summary>
    /// <returns></returns>
    public string getUserId()
    {
      return userId;
    }

    /// <summary>
    /// Gets the Password (UnicodeDecoded)
    /// </summary>
    /// <returns></returns>
    public string getPassword()
    {
      return password;
    }

    /// <summary>
    /// returns the standard proxy flag.
    /// </summary>
    /// <returns></returns>
    public bool getUseStandardProxy()
    {
      return useStandardProxy;
    }

    /// <summary>
    /// returns the sso flag from the whiteboard.
    /// </summary>
    /// <returns></returns>
    public bool getSingleSignOn()
    {
      return singleSignOn;
    }

    /// <summary>
    /// Initialize the datamembers.
    /// </summary>
    /// <returns></returns>
    private bool init()
    {
      // The whiteboard is read first, and the configuration serves only as a fallback when that
      // read returns false.
      bool retVal = readFromWhiteBoard();
      if (!retVal)
      { // if whiteboard nott ready or not set 
        retVal = readFromODCConfiguration();
      }
      if (!retVal)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Loads the settings from configuration. useHttps is parsed first because it picks the port
    /// default: 4709 when HTTPS is on and 4708 when it is off. A non-boolean or non-numeric string
    /// throws, is logged and gives false. The result is also false when no user ID is found, even
    /// though the other fields were set.
    /// </summary>
    private bool readFromODCConfiguration()
    {
      try
      {
        log.Debug("Reading UC Logon Paramter from ODC Configuration.");
        useHttps = bool.Parse(Config.Config.GetString(CONFIG_KEY_USEHTTPS, "True"));
        if (useHttps)
        {
          port = int.Parse(Config.Config.GetString(CONFIG_KEY_PORT, "4709"));
        }
        else
        {
          port = int.Parse(Config.Config.GetString(CONFIG_KEY_PORT, "4708"));
        }

        server = Config.Config.GetString(CONFIG_KEY_SERVER);

        // Both branches end in OdcHelper's cached user ID. The getMyOwnSymphoniaId route also logs
        // the ID and yields null instead of throwing.
        if (String.IsNullOrEmpty(OdcHelper.getMyOwnSymphoniaId()))
        {
          userId = OdcHelper.getUCUserID();
        }
        else
        {
          userId = OdcHelper.getMyOwnSymphoniaId();
        }

        // The configured password is stored as Base64 text, and base64Decode returns an empty
        // string if decoding fails.
        password = base64Decode(Config.Config.GetString(CONFIG_KEY_PWD));
        useStandardProxy = bool.Parse(Config.Config.GetString(CONFIG_KEY_USESTANDARDPROXY, "True"));
        singleSignOn = false; // just for compatibility
        if (String.IsNullOrEmpty(userId))
        {
          return false;
        }
        return true;
      }
      catch (System.Exception e)
      {
        log.Error("Error reading Logon Parameter from ODC Configuration, Exception = ", e);
      }
      return false;
    }

    /// <summary>
    /// Copies every field from the ProfessionalService logon parameters, preferring SymUserId and
    /// falling back to UserId when it is null or empty. It returns true whenever the parameters
    /// exist, even if both IDs are empty. A missing service or parameter set, or an exception,
    /// gives false.
    /// </summary>
    private bool readFromWhiteBoard()
    {
      try
      {
        ProfessionalService.ProfessionalService ps = OdcHelper.getOSCServiceWhiteboard();
        if (ps != null)
        {
          Siemens.Symphonia.Services.LogonParameters lp = ps.SymphoniaServicesLogonParameter;
          if (lp != null)
          {
            log.Debug("Reading UC Logon Paramter from Whiteboard.");
            server = lp.Server;
            port = lp.Port;
            if (String.IsNullOrEmpty(lp.SymUserId))
            {
              userId = lp.UserId;
            }
            else
            {
              userId = lp.SymUserId;
            }
            password = lp.Password;
            useHttps = lp.UseHttps;
            useStandardProxy = lp.UseStandardProxy;
            singleSignOn = lp.SingleSignOn;

            return true;
          }
        }
      }
      catch (System.Exception e)
      {
        log.Error("Error reading UC Logon Paramter from Whiteboard, Exception = ", e);
      }
      return false;
    }

    /// <summary>
    /// Decodes Base64 text as UTF-8; null or malformed input is logged and yields an empty string.
    /// </summary>
    private string base64Decode(string str)
    {
      string strDecode = "";
      try
      {
        byte[] by = Convert.FromBase64String(str);
        strDecode = System.Text.Encoding.UTF8.GetString(by);
      }
      catch (System.Exception e)
      {
        log.Error("Base64 Decode Error, Exception = ", e);
      }
      return strDecode;
    }
  }
}
