namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// A list a parameter can hold; the serializer stores it item by item.
  /// </summary>
  public class List<T> : Siemens.Collections.Generic.List<T> {
  }
}
