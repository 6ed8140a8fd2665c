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

      // The preview takes its drawing from the DataContext's DrawingControl; with no such property
      // the binding fails and the 100-pixel area stays empty.
      var presenter = new DrawingControlPresenter();
      root.Children.Add(presenter);
      presenter.VerticalAlignment = VerticalAlignment.Center;
      presenter.HorizontalAlignment = HorizontalAlignment.Stretch;
      presenter.Height = 100d;
      presenter.Bind(DrawingControlPresenter.DrawingControlProperty, new Binding("DrawingControl"));

      var toolbar = new StackPanel();
      root.Children.Add(toolbar);
      toolbar.Orientation = Orientation.Horizontal;
      toolbar.Margin = new Thickness(8d, 0d, 8d, 0d);

      toolbar.Children.Add(CreateToolButton("\uE0EB", "Commands[DecreaseCommand]"));

      var valueBox = new FANumberBox();
      toolbar.Children.Add(valueBox);
      valueBox.Width = 60d;
      // Two-way, so typing a number writes Opacity back to the DataContext, and the
      // Decrease/Increase commands show up here through the same binding.
      valueBox.Bind(FANumberBox.ValueProperty, new Binding("Opacity") { Mode = BindingMode.TwoWay });
      valueBox.SimpleNumberFormat = "##0.##'";
      valueBox.VerticalAlignment = VerticalAlignment.Center;
      // When IsOpacityEditable is false, only typing is blocked; the four tool buttons keep their
      // own command state.
      valueBox.Bind(InputElement.IsEnabledProperty, new Binding("IsOpacityEditable"));
      valueBox.Margin = new Thickness(2d, 2d, 2d, 2d);

      var unitText = new TextBlock();
      toolbar.Children.Add(unitText);
      unitText.Text = "%";
      unitText.VerticalAlignment = VerticalAlignment.Center;
      unitText.Margin = new Thickness(2d, 2d, 2d, 2d);

      toolbar.Children.Add(CreateToolButton("\uE0E6", "Commands[IncreaseCommand]"));
      toolbar.Children.Add(CreateToolButton("\uE0F4", "Commands[AddCommand]"));
      toolbar.Children.Add(CreateToolButton("\uE006", "Commands[RemoveCommand]"));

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
      return new FuncDataTemplate<FillSource>((source, scope) => BuildFillSourceContent());
    }
  }
}
