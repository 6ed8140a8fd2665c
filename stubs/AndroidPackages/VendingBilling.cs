// Stand-in for the in-app billing service interface (namespace Com.Vending.Billing): the store's interface, named by
// the callers' using lines only. Nothing implements it: there is no store here.
namespace Com.Vending.Billing
{
    public interface IInAppBillingService
    {
    }
}
