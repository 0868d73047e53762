using System.Collections;
using System.Collections.Generic;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// A dictionary with string keys a parameter can hold; the serializer stores it entry by entry.
  /// </summary>
  public class Dictionary<T> : Siemens.Collections.Generic.Dictionary<string, T> {

    #region Properties

    /// <summary>
    /// The value stored under <paramref name="key"/>; setting adds or replaces it.
    /// </summary>
    public new T this[string key] {
      get { return base[key]; }
      set { ((IDictionary)this)[key] = value; }
    }

    /// <summary>
    /// The keys, as a live view of the dictionary.
    /// </summary>
    public ICollection<string> Keys {
      get { return (ICollection<string>)((IDictionary)this).Keys; }
    }
    #endregion

    #region Methods

    public bool Contains(string key) {
      return ContainsKey(key);
    }
    #endregion
  }
}
