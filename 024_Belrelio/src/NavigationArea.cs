/*
 * Templated control whose default style is looked up by its own type, exposing the IUIService it
 * presents as a bindable dependency property.
 */
namespace Belrelio
{
  using System.Windows;
  using System.Windows.Controls;

  public class NavigationArea : Control
  {
    public NavigationArea()
      : base()
    {
      this.DefaultStyleKey = typeof(NavigationArea);
    }

    public IUIService UIService
    {
      get { return (IUIService)GetValue(UIServiceProperty); }
      set { SetValue(UIServiceProperty, value); }
    }
    public static readonly DependencyProperty UIServiceProperty =
        DependencyProperty.Register("UIService", typeof(IUIService), typeof(NavigationArea), null);
  }
}
