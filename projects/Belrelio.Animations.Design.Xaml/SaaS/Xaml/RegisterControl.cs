namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of RegistrationModel.
    /// </summary>
    public class RegisterControl : ModelFormControl
    {
    }
}
