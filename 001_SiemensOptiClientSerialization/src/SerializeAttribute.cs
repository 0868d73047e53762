/*
 * Marks a member for serialization together with a storage relevancy; most constructors chain into
 * the key-and-relevancy overload, defaulting to Parent and an empty key.
 */
namespace Siemens.OptiClient.Serialization {
  public class SerializeAttribute : Siemens.Runtime.Serialization.SerializeAttribute {

    #region Construction
    /// <summary>
    /// Chains with an empty key, keeping the chosen relevancy.
    /// </summary>
    public SerializeAttribute(StorageRelevancy storageRelevancy)
      : this(storageRelevancy, "") {
    }

    /// <summary>
    /// Only this overload skips the key constructor, and it sets relevancy to None instead of
    /// Parent.
    /// </summary>
    public SerializeAttribute(bool serializable)
      : base(serializable) {
      this.storageRelevancy = StorageRelevancy.None;
    }

    public SerializeAttribute(StorageRelevancy storageRelevancy, string key)
      : base(key) {
      this.storageRelevancy = storageRelevancy;
    }

    /// <summary>
    /// A bare [Serialize] therefore yields relevancy Parent with an empty key.
    /// </summary>
    public SerializeAttribute()
      : this(StorageRelevancy.Parent, "") {
    }

    public SerializeAttribute(string key)
      : this(StorageRelevancy.Parent, key) {
    }
    #endregion

    #region Properties
    public StorageRelevancy StorageRelevancy {
      get { return storageRelevancy; }
    }
    #endregion

    #region Fields
    private StorageRelevancy storageRelevancy;
    #endregion
  }
}
