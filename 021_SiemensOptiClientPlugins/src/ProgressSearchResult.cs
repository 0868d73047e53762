namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Class for progress events of the package search.
  /// </summary>
  public class ProgressSearchResult
  {
    /// <summary>
    /// Progress value.
    /// </summary>
    private int _iValue = 0;

    /// <summary>
    /// Progress maximum.
    /// </summary>
    private int _iMaximum = 0;

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="iValue">The progress value.</param>
    /// <param name="iMaximum">The progress maximum.</param>
    //-----------------------------------------------------------------------------
    public ProgressSearchResult(int iValue, int iMaximum)
    {
      // No range check is made: the value may be negative or exceed the maximum.
      _iValue   = iValue;
      _iMaximum = iMaximum;
    }

    /// <summary>
    /// The Value property.
    /// </summary>
    /// <returns>The value.</returns>
    public int Value
    {
      get { return _iValue; }
      // Protected setters let only derived results change progress after construction.
      protected set { _iValue = value; }
    }

    /// <summary>
    /// The Maximum property.
    /// </summary>
    /// <returns>The maximum.</returns>
    public int Maximum
    {
      get { return _iMaximum; }
      protected set { _iMaximum = value; }
    }
  }
}
