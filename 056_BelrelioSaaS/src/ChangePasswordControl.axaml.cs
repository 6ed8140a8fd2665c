/*
 * Avalonia user control code-behind whose constructor only loads the paired markup.
 */
using Avalonia.Controls;

namespace Belrelio.SaaS;

public partial class ChangePasswordControl : UserControl
{
    public ChangePasswordControl()
    {
        InitializeComponent();
    }
}
