namespace Siemens.OptiClient.Common.ComponentInfo
{
    /// <summary>
    /// Chooses whether component items are compared by state or by name.
    /// </summary>
    public enum ComponentItemCompareModes
    {
        State,
        Name
    }

    #region Enums

    /// <summary>
    /// Values are single bits, so they can be combined as flags. Active is Ok; Down and
    /// NotConnected are Error.
    /// </summary>
    public enum ComponentStates
    {
        Ok = 0x0001,
        Active = Ok,
        Warning = 0x0002,
        Error = 0x0004,
        Down = Error,
        NotConnected = Error
    }

    #endregion Enums
}
