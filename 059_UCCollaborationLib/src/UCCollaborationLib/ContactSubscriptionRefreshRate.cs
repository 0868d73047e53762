/*
 * Subscription freshness levels from None = 0 through Low = 1 to High = 2, so a larger value means
 * a fresher subscription.
 */
namespace UCCollaborationLib
{
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ContactSubscriptionRefreshRate")]
    public enum ContactSubscriptionRefreshRate
    {
        ucSubscriptionFreshnessNone = 0,
        ucSubscriptionFreshnessLow = 1,
        ucSubscriptionFreshnessHigh = 2,
    }

}
