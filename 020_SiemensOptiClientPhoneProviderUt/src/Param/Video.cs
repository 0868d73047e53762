/*
 * Holds a camera device name and a checked flag. The constructor fills the name from
 * configuration, and CameraReal hands it out only when the device is reported available.
 */
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class Video
  {
    private bool    m_bChecked    = false;
    private string    m_sCamera     = "";

    public Video()
    {
      // Four configuration keys are tried in order, two under the sipstimulus provider and two
      // under the sipfunctional provider. Each is read only while the name is still empty, so the
      // first non-empty value wins and the later keys are skipped.
      if ( m_sCamera == "" ) {  
        m_sCamera = Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient.sipstimulus.sipstimulusprovider/video/cameradevice",     ""  ); 
      }
      if ( m_sCamera == "" ) {
        m_sCamera = Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient.sipstimulus.sipstimulusprovider/video/device",           ""  ); 
      }
      if ( m_sCamera == "" ) { 
        m_sCamera = Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient.sipfunctional.sipfunctionalprovider/video/cameradevice", ""  ); 
      }
      if ( m_sCamera == "" ) { 
        m_sCamera = Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient.sipfunctional.sipfunctionalprovider/video/device",       ""  ); 
      }
    }
  

    
    [Serialize(StorageRelevancy.GeneralFactoryDefault)]    
    public string Camera
    {
      get { return m_sCamera; }
      set { m_sCamera = value; }
    }

    [Serialize(StorageRelevancy.General)]    
    public bool Checked
    {
      get { return m_bChecked; }
      set { m_bChecked = value; }
    }

    /// <summary>
    /// Returns Camera when Video.IsDeviceAvailable reports the device present, and an empty string
    /// otherwise. This property is not serialized.
    /// </summary>
    public string CameraReal
    {
      get
      {
        if ( Siemens.OptiClient.PhoneProviderUtils.Video.IsDeviceAvailable( m_sCamera ) == true ) { return m_sCamera; }
        return "";
      }
    }
  }
}
