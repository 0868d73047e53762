/*
 * Class-level attribute that links a class to a parameter type, exposed read-only through
 * ParameterType.
 */
using System;

namespace Siemens.OptiClient.Serialization {

  [AttributeUsage(AttributeTargets.Class)]
  public class ParameterAttribute : Attribute {

    #region Construction
    /// <summary>
    /// The type is stored as given, with no null or type check.
    /// </summary>
    public ParameterAttribute(Type parameterType) {
      this.parameterType = parameterType;
    }
    #endregion

    #region Properties
    public Type ParameterType {
      get { return this.parameterType; }
    }
    #endregion

    #region Fields
    private Type parameterType;
    #endregion
  }
}
