namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of RecoverPasswordModel.
    /// </summary>
    public class RecoverControl : ModelFormControl
    {
    }
}
