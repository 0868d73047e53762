/*
 * Declares SipServiceFactory, a public class in Elmerio.Sip that has no members.
 */
namespace Elmerio.Sip
{
    using global::Sip;
    using m5t;
    using Elmerio;
    using Elmerio.Framework;
    using Elmerio.Telephone;
    using Elmerio.Telephone.ConfigurationManagement;
    using Elmerio.Telephone.Properties;
    using Elmerio.Telephone.Registry;

    public class SipServiceFactory
    {
    }
}
