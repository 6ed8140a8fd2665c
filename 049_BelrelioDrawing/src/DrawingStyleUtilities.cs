/*
 * Copies style settings from one drawing object to another, one capability interface at a time.
 * For each group set in the StyleCopyFilter flags, CopyStyle passes a group-specific copier to
 * CopyValues. CopyValues runs that copier only when both objects implement the group's interface,
 * so a group that either side lacks is skipped without error. Groups run in the order fill,
 * stroke, text, opacity, shadow. Only the fill copier reads the fill mode and the two bounds,
 * which let a fill be realigned or rescaled when the style moves onto a shape of a different size.
 */
using System;

namespace Belrelio.Drawing;

public static class DrawingStyleUtilities {
    public static void CopyStyle(object source, object target, StyleCopyFilter filter, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        if (filter.HasFlag(StyleCopyFilter.Fill))
            CopyValues<ISupportFill>(source, target, fillMode, oldBounds, newBounds, CopyFill);

        if (filter.HasFlag(StyleCopyFilter.Stroke))
            CopyValues<ISupportStroke>(source, target, fillMode, oldBounds, newBounds, CopyStroke);

        if (filter.HasFlag(StyleCopyFilter.TextStyle))
            CopyValues<ISupportText>(source, target, fillMode, oldBounds, newBounds, CopyTextStyle);

        if (filter.HasFlag(StyleCopyFilter.Opacity))
            CopyValues<ISupportOpacity>(source, target, fillMode, oldBounds, newBounds, CopyOpacity);

        if (filter.HasFlag(StyleCopyFilter.Shadow))
            CopyValues<ISupportShadow>(source, target, fillMode, oldBounds, newBounds, CopyShadow);
    }

    /// <summary>
    /// This short form copies fills unchanged (NoTranform with empty bounds), so the caller needs
    /// no bounds, and the filter defaults to every group.
    /// </summary>
    public static void CopyStyle(object source, object target, StyleCopyFilter filter = StyleCopyFilter.All) {
        CopyStyle(source, target, filter, FillCopyMode.NoTranform, Rectangle2D.Empty, Rectangle2D.Empty);
    }

    static void CopyValues<T>(object source, object target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds, Action<T, T, FillCopyMode, Rectangle2D, Rectangle2D> copy) where T : class {
        // An as-cast gives null for an object that lacks T, so a mismatch on either side makes the
        // copy a no-op rather than an error.
        var sourceStyle = source as T;
        var targetStyle = target as T;
        if (sourceStyle != null && targetStyle != null)
            copy(sourceStyle, targetStyle, fillMode, oldBounds, newBounds);
    }

    static void CopyFill(ISupportFill source, ISupportFill target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        switch (fillMode) {
            // Any fill mode not handled below leaves the target's fill untouched.
            default: return;
            case FillCopyMode.NoTranform:
                target.Fill = source.Fill;
                return;
            case FillCopyMode.AlignToNewBounds: {
                    var fill = source.Fill;
                    // A null source fill is copied as null in this mode.
                    fill = fill?.AlignToBounds(newBounds);
                    target.Fill = fill;
                    return;
                }
            case FillCopyMode.TransformToNewBounds: {
                    var fill = source.Fill;
                    if (fill != null) {
                        // The three factors translate by minus the old location, scale each axis
                        // by new size over old size (old 20x20 to new 40x10 gives 2 and 0.5), and
                        // translate by the new location, so the fill follows the shape's change of
                        // bounds.
                        var transform = AffineTransform.CreateTranslateTransform(-oldBounds.Location) * AffineTransform.CreateScaleTransform(newBounds.Size.DivideComponents(oldBounds.Size)) *
                                        AffineTransform.CreateTranslateTransform(newBounds.Location);
                        fill = fill.ApplyTransform(transform);
                    }

                    target.Fill = fill;
                    return;
                }
        }
    }

    static void CopyStroke(ISupportStroke source, ISupportStroke target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        target.Stroke = source.Stroke;
        target.StrokePattern = source.StrokePattern;
        target.StrokeWidth = source.StrokeWidth;
        // Cap and join are copied only when both sides implement the extended stroke interface;
        // otherwise only colour, pattern and width move across.
        if (source is ISupportStroke_Ex sourceExt && target is ISupportStroke_Ex targetExt) {
            targetExt.StrokeCap = sourceExt.StrokeCap;
            targetExt.StrokeJoin = sourceExt.StrokeJoin;
        }
    }

    static void CopyTextStyle(ISupportText source, ISupportText target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        target.FontFamily = source.FontFamily;
        target.FontSize = source.FontSize;
        target.IsBold = source.IsBold;
        target.IsItalic = source.IsItalic;
    }

    static void CopyShadow(ISupportShadow source, ISupportShadow target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        target.CastShadow = source.CastShadow;
        target.ShadowBlur = source.ShadowBlur;
        target.ShadowColor = source.ShadowColor;
        target.ShadowOffset = source.ShadowOffset;
        target.ShadowOpacity = source.ShadowOpacity;
    }

    static void CopyOpacity(ISupportOpacity source, ISupportOpacity target, FillCopyMode fillMode, Rectangle2D oldBounds, Rectangle2D newBounds) {
        target.Opacity = source.Opacity;
    }
}
