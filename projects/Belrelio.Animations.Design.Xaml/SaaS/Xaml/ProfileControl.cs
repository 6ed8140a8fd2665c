namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of ProfileModel.
    /// </summary>
    public class ProfileControl : ModelFormControl
    {
    }
}
