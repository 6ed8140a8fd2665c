using System.Runtime.CompilerServices;
using Belrelio.Drawing;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Threading;
using FluentAvalonia.UI.Controls;

#nullable disable
namespace Belrelio.Diagrams
{
  /// <summary>
  /// FillEditorPane.xaml の相互作用ロジック
  /// </summary>
  public partial class FillEditorPane : UserControl
  {
    private Control CreateFillEditorContent()
    {
      var root = new StackPanel();

      // The preview draws the gradient editor's gradient line, where a stop is picked or dragged.
      var presenter = new DrawingControlPresenter();
      root.Children.Add(presenter);
      presenter.VerticalAlignment = VerticalAlignment.Center;
      presenter.HorizontalAlignment = HorizontalAlignment.Stretch;
      presenter.Height = 100d;
      presenter.Bind(DrawingControlPresenter.DrawingControlProperty, new Binding("GradientLine"));

      var toolbar = new StackPanel();
      root.Children.Add(toolbar);
      toolbar.Orientation = Orientation.Horizontal;
      toolbar.Margin = new Thickness(8d, 0d, 8d, 0d);

      toolbar.Children.Add(CreateToolButton("\uE0EB", "Commands[SelectPreviousStop]"));

      var valueBox = new FANumberBox();
      toolbar.Children.Add(valueBox);
      valueBox.Width = 60d;
      // Two-way, so typing a number writes the selected stop's offset (in percent) back, and
      // picking another stop with the previous/next buttons shows its offset here.
      valueBox.Bind(FANumberBox.ValueProperty, new Binding("Offset") { Mode = BindingMode.TwoWay });
      valueBox.SimpleNumberFormat = "##0.##'";
      valueBox.VerticalAlignment = VerticalAlignment.Center;
      // When CanMoveOffset is false (the end stops), only typing is blocked; the four tool buttons
      // keep their own command state.
      valueBox.Bind(InputElement.IsEnabledProperty, new Binding("CanMoveOffset"));
      valueBox.Margin = new Thickness(2d, 2d, 2d, 2d);

      var unitText = new TextBlock();
      toolbar.Children.Add(unitText);
      unitText.Text = "%";
      unitText.VerticalAlignment = VerticalAlignment.Center;
      unitText.Margin = new Thickness(2d, 2d, 2d, 2d);

      toolbar.Children.Add(CreateToolButton("\uE0E6", "Commands[SelectNextStop]"));
      toolbar.Children.Add(CreateToolButton("\uE0F4", "Commands[AddGradientStop]"));
      toolbar.Children.Add(CreateToolButton("\uE006", "Commands[DeleteGradientStop]"));

      return root;
    }

    /// <summary>
    /// The ToolButton theme is looked up from this control's resources upward; if none is found the
    /// cast gives null and the button keeps its default theme.
    /// </summary>
    private Button CreateToolButton(string glyph, string commandPath)
    {
      var button = new Button();
      button.Classes.Add("Small");
      button.Theme = this.FindResource("ToolButton") as ControlTheme;
      ControlHelper.SetSymbolGlyph(button, glyph);
      button.Bind(Button.CommandProperty, new Binding(commandPath));
      button.VerticalContentAlignment = VerticalAlignment.Center;
      return button;
    }

    private IDataTemplate CreateFillSourceTemplate()
    {
      // The FillSource item is not passed on, so each source's look comes from its DataContext
      // alone.
      return new FuncDataTemplate<FillEditorService.FillSource>((source, scope) => BuildFillSourceContent());
    }
  }
}
