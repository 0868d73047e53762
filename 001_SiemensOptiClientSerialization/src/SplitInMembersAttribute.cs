using System;

namespace Siemens.OptiClient.Serialization {

  /// <summary>
  /// Marks a settings class whose members are stored one by one rather than as one value.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class SplitInMembersAttribute : Attribute {
  }
}
