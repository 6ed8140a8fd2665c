namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of CouponModel.
    /// </summary>
    public class CouponControl : ModelFormControl
    {
    }
}
