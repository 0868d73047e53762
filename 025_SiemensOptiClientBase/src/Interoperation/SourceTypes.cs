/*
 * Numbers the kinds of source object. Every value is explicit, so each member keeps its number
 * even if members are reordered.
 */
namespace Siemens.OptiClient.Base.Interoperation
{
    public enum SourceTypes
    {
        Unknown     = 0,
        Group       = 1,
        Contact     = 2,
        CommAddr    = 3,
        Connection  = 4,
        Command     = 5,
        ContactList = 6,
        Line        = 7,
        Device      = 8,
        BarDevice   = 9,
        Button      = 10,
        Action      = 11,
        PhoneDialButton = 12,
        PropertyGrid = 13
    }
}
