/*
 * Builds the arrange pane's control tree in code: tool buttons in rows, rows in expandable
 * sections, all inside a scroll viewer. Every button's command and label come from bindings
 * against the data context, and one tool-button theme is looked up once and passed to each button.
 */
using System.Diagnostics.CodeAnalysis;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Controls.Primitives;
using Avalonia.Styling;
using Belrelio.Drawing;
using System.ComponentModel;

namespace Belrelio.Diagrams;

public partial class ArrangePane : UserControl
{
	private const string ToolButtonThemeKey = "ToolButton";

	private void InitializeComponent()
	{
		ControlTheme? theme = FindToolButtonTheme();

		StackPanel groupContent = CreateRow(
			CreateToolButton(theme, "Group", "Group", "GroupTip", "]"),
			CreateToolButton(theme, "Ungroup", "Ungroup", "UngroupTip", "}"));

		StackPanel orderSecondRow = CreateRow(
			CreateToolButton(theme, "BringForward", "BringForward", "BringForwardTip", "^"),
			CreateToolButton(theme, "SendBackward", "SendBackward", "SendBackwardTip", "_"));
		orderSecondRow.Margin = new Thickness(0, 20, 0, 0);
		StackPanel orderContent = CreateRow(
			CreateRow(
				CreateToolButton(theme, "BringToFront", "BringToFront", "BringToFrontTip", "="),
				CreateToolButton(theme, "SendToBack", "SendToBack", "SendToBackTip", "<")),
			orderSecondRow);
		// The second row goes under the first (its top margin), as in the align section.
		orderContent.Orientation = Orientation.Vertical;

		StackPanel alignSecondRow = CreateRow(
			CreateToolButton(theme, "AlignTop", "AlignTop", null, ";"),
			CreateToolButton(theme, "AlignMiddle", "AlignMiddle", null, "/"),
			CreateToolButton(theme, "AlignBottom", "AlignBottom", null, ","));
		alignSecondRow.Margin = new Thickness(0, 20, 0, 0);
		StackPanel alignContent = new StackPanel
		{
			Children =
			{
				CreateRow(
					CreateToolButton(theme, "AlignLeft", "AlignLeft", null, "."),
					CreateToolButton(theme, "AlignCenter", "AlignCenter", null, "-"),
					CreateToolButton(theme, "AlignRight", "AlignRight", null, ":")),
				alignSecondRow
			}
		};

		StackPanel flipContent = CreateRow(
			CreateToolButton(theme, "HorizontalFlipTransform", "Horizontal", null, "@"),
			CreateToolButton(theme, "VerticalFlipTransform", "Vertical", null, "["));

		StackPanel sameSizeContent = CreateRow(
			CreateRow(
				CreateToolButton(theme, "MakeSameWidth", "Width", null, "{"),
				CreateToolButton(theme, "MakeSameHeight", "Height", null, "|")),
			CreateRow(
				CreateToolButton(theme, "MakeSameSize", "Size", null, "`")));

		StackPanel distributeContent = CreateRow(
			CreateToolButton(theme, "HorizontalCenterDistribute", "Horizontal", null, ">"),
			CreateToolButton(theme, "VerticalCenterDistribute", "Vertical", null, "?"));

		StackPanel connectContent = CreateRow(
			CreateToolButton(theme, "Connect", "Connect", null, "\uE095"));

		Button autoLayout = CreateToolButton(theme, "AutoLayout", "AutoLayout", null, "\uE096");
		// The layout is the document's flow chart model's command.
		autoLayout.Bind(Button.CommandProperty, new Binding("DocumentModel.FlowChartModel.Commands[AutoLayout]"));
		StackPanel layoutContent = CreateRow(autoLayout);

		StackPanel splinesContent = CreateRow(
			CreateRow(
				CreateToolButton(theme, "StraightLines", "StraightLines", null, "\uE04C"),
				CreateToolButton(theme, "CurvedLines", "CurvedLines", null, "\uE04D"),
				CreateToolButton(theme, "OrthogonalLines", "OrthogonalLines", null, "\uE04E")),
			CreateRow(
				CreateToolButton(theme, "AddPoint", "AddPoint", null, "\uE094"),
				CreateToolButton(theme, "RemovePoint", "RemovePoint", null, "\uE093")));
		// The point buttons go under the line kinds, as the order section's second row does.
		splinesContent.Orientation = Orientation.Vertical;

		StackPanel sections = new StackPanel
		{
			Children =
			{
				CreateSection("GroupHeader", "Group", groupContent),
				CreateSection("OrderHeader", "Order", orderContent),
				CreateSection("AlignHeader", "Align", alignContent),
				CreateSection("FlipHeader", "Flip", flipContent),
				CreateSection("SameSizeHeader", "Same size", sameSizeContent),
				CreateSection("DistributeHeader", "Distribute", distributeContent),
				CreateSection("ConnectHeader", null, connectContent),
				CreateSection("LayoutHeader", null, layoutContent),
				CreateSection("SplinesHeader", "Splines", splinesContent)
			}
		};

		ScrollViewer scrollViewer = new ScrollViewer
		{
			VerticalAlignment = VerticalAlignment.Stretch,
			HorizontalAlignment = HorizontalAlignment.Stretch,
			Content = sections
		};

		Grid grid = new Grid();
		grid.Classes.Add("UIPanel");
		grid.Children.Add(scrollViewer);
		Content = grid;
	}

	private ControlTheme? FindToolButtonTheme()
	{
		// Looks on this control first, then on the application; a found resource that is not a
		// ControlTheme still yields null, so buttons keep their default theme.
		if (this.TryFindResource(ToolButtonThemeKey, out object? theme)
			|| (Application.Current?.TryFindResource(ToolButtonThemeKey, out theme) ?? false))
		{
			return theme as ControlTheme;
		}
		return null;
	}

	private static Expander CreateSection(string header, string? fallback, Control content)
	{
		// With no fallback, as for ConnectHeader and LayoutHeader, an unresolved Strings entry has
		// no text to fall back to.
		Binding headerBinding = new Binding("Strings." + header);
		if (fallback != null)
		{
			headerBinding.FallbackValue = fallback;
		}
		Expander expander = new Expander
		{
			IsExpanded = true,
			Content = content
		};
		expander.Bind(HeaderedContentControl.HeaderProperty, headerBinding);
		return expander;
	}

	private static StackPanel CreateRow(params Control[] children)
	{
		StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
		foreach (Control child in children)
		{
			row.Children.Add(child);
		}
		return row;
	}

	private static Button CreateToolButton(ControlTheme? theme, string command, string label, string? tip, string glyph)
	{
		Button button = new Button { VerticalAlignment = VerticalAlignment.Stretch };
		button.Classes.Add("LeftLabel");
		if (theme != null)
		{
			button.Theme = theme;
		}
		// The command name is spliced into an indexer path, so "Group" binds
		// DocumentModel.Commands[Group].
		button.Bind(Button.CommandProperty, new Binding("DocumentModel.Commands[" + command + "]"));
		button.Bind(ControlHelper.LabelProperty, new Binding("Strings." + label));
		if (tip != null)
		{
			button.Bind(ToolTip.TipProperty, new Binding("Strings." + tip));
		}
		ControlHelper.SetSymbolGlyph(button, glyph);
		return button;
	}
}
