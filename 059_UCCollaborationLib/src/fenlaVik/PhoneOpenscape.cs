/*
 * Phone that wraps a contact endpoint; Published starts true and is a plain settable flag that
 * nothing else in this class reads.
 */
using System.Runtime.InteropServices;

using UCCollaborationLib;

namespace fenlaVik
{
#pragma warning disable 1591

    [ComVisibleAttribute(true)]
    public class PhoneOpenscape : Phone
    {
        private ContactEndpointOpenscape _contactEndPointOpenscape;
        /// <summary>
        /// The default of true means a new phone reports itself as published.
        /// </summary>
        bool _published = true;

        public PhoneOpenscape(ContactEndpointOpenscape endpoint)
        {
            _contactEndPointOpenscape = endpoint;
        }

        public ContactEndpoint Endpoint
        {
            get { return _contactEndPointOpenscape; }
        }

        public bool Published
        {
            get
            {
                return _published;
            }
            set
            {
                _published = value;
            }
        }
    }
#pragma warning restore 1591
}
