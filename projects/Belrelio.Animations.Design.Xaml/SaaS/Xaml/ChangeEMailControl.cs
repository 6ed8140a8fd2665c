namespace Belrelio.SaaS.Xaml
{
    /// <summary>
    /// The view of ChangeEMailModel.
    /// </summary>
    public class ChangeEMailControl : ModelFormControl
    {
    }
}
