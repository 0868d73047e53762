/*
 * Members take the implicit values 0 to 4 in order, so None is the default.
 */
namespace Siemens.Communication.Messaging
{
    public enum MessageType
    {
        None,
        Info,
        Warning,
        Error,
        Moin,
    }
}
