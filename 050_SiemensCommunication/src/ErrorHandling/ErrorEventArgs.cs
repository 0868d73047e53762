/*
 * Holds a single Error set in the constructor and returned unchanged by the read-only Error
 * property; a null error is stored as given.
 */
using Siemens.Communication.ErrorHandling;

namespace Siemens.Communication.ErrorHandling
{
    public class ErrorEventArgs
    {
        Error _error;
        public ErrorEventArgs(Error error)
        {
            _error = error;
        }

        public Error Error
        {
            get
            {
                return _error;
            }
        }
    }
}
