/*
 * SynchronizableFontIcon and SymbolIconEx are two icon controls that extend FAFontIcon and keep
 * its styling. SynchronizableFontIcon adds a rotation period in seconds, stored in a field and
 * defaulting to 2. SymbolIconEx adds a styled FASymbol property.
 */
#pragma warning disable CS8618

using System;
using System.Diagnostics.CodeAnalysis;

using Avalonia;
using Avalonia.Animation;
using Avalonia.Media;
using Avalonia.Styling;
using FluentAvalonia.UI.Controls;

namespace Belrelio.UI.Avalonia.Resources;
#region SynchronizableFontIcon

public class SynchronizableFontIcon : FAFontIcon
{
    /// <summary>
    /// Returning the base type makes styles and the control template keyed to FAFontIcon apply to
    /// this subclass as well.
    /// </summary>
    protected override Type StyleKeyOverride => typeof(FAFontIcon);

    private double _secondsPerRotation = 2;
    public static readonly DirectProperty<SynchronizableFontIcon, double> SecondsPerRotationProperty =
        AvaloniaProperty.RegisterDirect<SynchronizableFontIcon, double>(
            nameof(SecondsPerRotation),
            o => o.SecondsPerRotation,
            (o, v) => o.SecondsPerRotation = v);

    public double SecondsPerRotation
    {
        get => _secondsPerRotation;
        // SetAndRaise updates the field and raises a change notification only when the new value
        // differs.
        set => SetAndRaise(SecondsPerRotationProperty, ref _secondsPerRotation, value);
    }
}

#endregion
#region SymbolIconEx

public class SymbolIconEx : FAFontIcon
{
    protected override Type StyleKeyOverride => typeof(FAFontIcon);

    public static readonly StyledProperty<FASymbol> SymbolProperty =
        AvaloniaProperty.Register<SymbolIconEx, FASymbol>(nameof(Symbol));

    public FASymbol Symbol
    {
        get => GetValue(SymbolProperty);
        set => SetValue(SymbolProperty, value);
    }
}

#endregion
