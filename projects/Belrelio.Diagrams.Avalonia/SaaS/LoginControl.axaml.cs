using Avalonia.Controls;

namespace Belrelio.SaaS;

/// <summary>
/// The log-in form that UserModel.ShowLoginForm shows for a LoginModel; no part holds its view.
/// </summary>
public partial class LoginControl : UserControl
{
    public LoginControl()
    {
        InitializeComponent();
    }
}
