namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of LoginModel.
    /// </summary>
    public class LoginControl : ModelFormControl
    {
    }
}
