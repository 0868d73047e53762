
/*
 * Holds one sound card's settings: input and output device names, channel count, driver version
 * and a text value. Every property is a plain get/set with no checks. Each carries both
 * Serialize(Dynamic) and OldStorage(Must) attributes. String fields start empty, and integers
 * start at zero.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoundService.Audio {
  public class SoundcardParam {

    /// <summary>
    /// Declared apart from the others, but backs the Text property at the end of the class.
    /// </summary>
    private string m_sText = "";

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public string WaveInName {

      get { return m_WaveInName;  }
      set { m_WaveInName = value; }
    }
    private string m_WaveInName = "";

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public string WaveOutName {

      get { return m_WaveOutName;  }
      set { m_WaveOutName = value; }
    }
    private string m_WaveOutName = "";

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public int ChannelCount {

      get { return m_iChannelCount;  }
      set { m_iChannelCount = value; }
    }
    private int m_iChannelCount;

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public int DriverVersion {

      get { return m_iDriverVersion;  }
      set { m_iDriverVersion = value; }
    }
    private int m_iDriverVersion;

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public string Text {

      get { return m_sText;  }
      set { m_sText = value; }
    }
  }
}
