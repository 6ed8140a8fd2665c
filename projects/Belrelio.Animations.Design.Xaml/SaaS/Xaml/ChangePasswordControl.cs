namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of ChangePasswordModel.
    /// </summary>
    public class ChangePasswordControl : ModelFormControl
    {
    }
}
