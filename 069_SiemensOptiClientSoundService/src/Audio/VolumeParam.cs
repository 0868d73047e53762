
/*
 * Holds a volume that defaults to 32768, serialized, and a VolumeMax that defaults to -1.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoundService.Audio {
  public class VolumeParam {

    private int m_iVolume    = 32768;

    [Serialize(StorageRelevancy.Dynamic), OldStorage(StorageRelevancy.Must)]
    public int Volume {

      get { return m_iVolume;  }
      set { m_iVolume = value; }
    }

    /// <summary>
    /// Has no Serialize attribute, so it is not stored, unlike Volume.
    /// </summary>
    private int m_iVolumeMax = -1;

    public int VolumeMax {

      get { return m_iVolumeMax;  }
      set { m_iVolumeMax = value; }
    }
  }
}
