using System.Diagnostics.CodeAnalysis;

using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Metadata;
using Avalonia.Controls.Metadata;

using FluentAvalonia.UI.Controls;

namespace Belrelio.UI.Avalonia.Resources;

/// <summary>
/// ToolbarButton adds no members. Its look comes from the ControlTheme keyed by this type, which
/// styles the same pseudo-classes.
/// </summary>
[PseudoClasses(":pointerover", ":pressed")]
public class ToolbarButton : Button
{
}

/// <summary>
/// Represents a separator found in the application toolbars.
/// </summary>
[PseudoClasses(":vertical", ":horizontal")]
public class ToolbarSeparator : TemplatedControl
{
    /// <summary>
    /// AddOwner shares StackPanel's Orientation property, so it keeps that default. The separator
    /// theme sizes itself from this value through converters.
    /// </summary>
    public static readonly StyledProperty<Orientation> OrientationProperty =
        StackPanel.OrientationProperty.AddOwner<ToolbarSeparator>();

    public Orientation Orientation
    {
        get { return GetValue(OrientationProperty); }
        set { SetValue(OrientationProperty, value); }
    }
}

/// <summary>
/// Adds only DropDownOpenedHandling on top of Button. It defaults to CloseAllExceptCurrent unless
/// set.
/// </summary>
[PseudoClasses(":pointerover", ":pressed")]
public class ToolbarMenuButton : Button
{
    #region Styled Properties
    /// <summary>
    /// The property definition for the <see cref="DropDownOpenedHandling"/> property
    /// </summary>
    public static readonly StyledProperty<DropDownOpenedHandling> DropDownOpenedHandlingProperty =
        AvaloniaProperty.Register<Toolbar, DropDownOpenedHandling>(nameof(DropDownOpenedHandling), DropDownOpenedHandling.CloseAllExceptCurrent);
    #endregion

    #region Properies
    /// <summary>
    /// Gets or sets the <see cref="DropDownOpenedHandling"/> to be used for the toolbar.
    /// </summary>
    /// <remarks>
    /// This property is useful to specify toolbar's behavior when the user opens up
    /// toolbar dropdown buttons.
    /// </remarks>
    public DropDownOpenedHandling DropDownOpenedHandling
    {
        get => GetValue(DropDownOpenedHandlingProperty);
        set => SetValue(DropDownOpenedHandlingProperty, value);
    }
    #endregion
}
