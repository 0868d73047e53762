/*
 * Serialization parameter that offers no option controls by default; subclasses override
 * CreateOptionControls to supply their own.
 */
using System;
using Siemens.Runtime.Serialization;

#pragma warning disable 1591

namespace Siemens.OptiClient.Serialization {

  public class Parameter : Siemens.Runtime.Serialization.Parameter {

    #region Constructor/Destructor

    public Parameter(ISerializer serializer, String name) : base(serializer, name) {
    }

    public Parameter() : base() {
    }
    #endregion

    #region Methodes

    /// <summary>
    /// Returns a new empty array rather than null, so callers can iterate the result without a null
    /// check.
    /// </summary>
    public virtual OptionControl[] CreateOptionControls() {
      OptionControl[] result = new OptionControl[0];
      return result;
    }

    #endregion
  }
}
