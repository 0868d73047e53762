/*
 * Records a property's former serialization key, optionally with the storage relevancy it had
 * under that key, on top of the runtime serialization attribute.
 */
namespace Siemens.OptiClient.Serialization {
  public class OldKeyAttribute : Siemens.Runtime.Serialization.OldKeyAttribute {

    #region Constructor/Destructor

    public OldKeyAttribute(string oldKey)
      : base(oldKey) {
    }

    /// <summary>
    /// The one-argument constructor leaves this relevancy at the enum's default value.
    /// </summary>
    public OldKeyAttribute(string oldKey, StorageRelevancy oldStorageRelevancy)
      : base(oldKey) {
      _oldStorageRelevancy = oldStorageRelevancy;
    }
    #endregion

    #region Properties

    public StorageRelevancy OldStorageRelevancy {
      get {
        return _oldStorageRelevancy;
      }
    }

    #endregion

    #region Fields

    private StorageRelevancy _oldStorageRelevancy;
    #endregion

  }

}
