namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of SubscriptionManagerModel.
    /// </summary>
    public class SubscriptionManagerControl : ModelFormControl
    {
    }
}
