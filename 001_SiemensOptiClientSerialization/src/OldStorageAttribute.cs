using System;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Records the storage level a member was saved under before, so older data still loads.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field)]
  public class OldStorageAttribute : Siemens.Runtime.Serialization.OldStorageAttribute {

    #region Construction
    public OldStorageAttribute(StorageRelevancy oldStorageRelevancy)
      : base((int)oldStorageRelevancy) {
    }
    #endregion

    #region Properties
    public StorageRelevancy OldStorageRelevancy {
      get { return (StorageRelevancy)OldStorage; }
    }
    #endregion
  }
}
