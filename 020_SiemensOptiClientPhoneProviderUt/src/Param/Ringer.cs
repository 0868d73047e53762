/*
 * Chooses the ringer file name to use for an id. A serialized Enabled flag is mirrored into a
 * non-serialized EnabledCurrent flag, which can also be switched on its own. GetFileNameForId
 * checks that runtime flag and then falls back to DefaultFileName. FileNames carries no Serialize
 * attribute, unlike DistinctiveRingerList.
 */
using Siemens.Diagnostics;
using Siemens.Collections;
using Siemens.OptiClient.Serialization;



namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class Ringer
  {
    private bool      m_bEnabled              = false;
    private bool      m_bEnabledCurrent       = false;

    private string      m_sDefaultFileName      = "";

    private KeyedObjectCollection m_keyedobjectcollectionFileNames    = new KeyedObjectCollection();

    private List<DistinctiveRinger> m_listDistinctiveRinger       = new List<DistinctiveRinger>();

   


    public Ringer()
    {
    }



    [Serialize(StorageRelevancy.General)]    
    public string DefaultFileName
    {
      get { return m_sDefaultFileName; }
      set { m_sDefaultFileName = value; }
    }

    public KeyedObjectCollection FileNames
    {
      get { return m_keyedobjectcollectionFileNames; }
    }
   
    [Serialize(StorageRelevancy.General)]    
    public bool Enabled
    {
      get { return m_bEnabled; }
      // Assigning Enabled also resets EnabledCurrent to the same value, which discards any
      // temporary change made through EnabledCurrent.
      set
      {
        m_bEnabled = value;
        m_bEnabledCurrent = value;
      }
    }

    public bool EnabledCurrent
    {
      get { return m_bEnabledCurrent; }
      set { m_bEnabledCurrent = value; }
    }
    

    public string GetFileNameForId( string sId )
    {
      if ( m_bEnabledCurrent == false ) {
        return null; // Message played through no ringer
      }

      string sFile = GetFileForId( sId );
      if ( sFile == null ) {
        return null; // Message played through no ringer
      }
      return sFile;
    }


    /// <summary>
    /// Returns DefaultFileName for any sId whenever that name is non-null and non-empty. A null or
    /// empty default yields null.
    /// </summary>
    private string GetFileForId( string sId )
    {
      if ( m_sDefaultFileName != null && m_sDefaultFileName.Length > 0 ) {
        return m_sDefaultFileName;
      }
      return null; // Message played through no ringer
    }


    [Serialize(StorageRelevancy.General)]    
    public List<DistinctiveRinger> DistinctiveRingerList
    {
      get { return m_listDistinctiveRinger; }
    }

  }
}
