/*
 * Holds one shared set of default style values (stroke, line pattern, fill and text style) in a
 * nested observable object. It copies them to or from drawing objects. SetDefaultValuesTo writes
 * the defaults onto a target, and SetDefaultValuesFrom makes a target's style the new defaults.
 * Both go through DrawingStyleUtilities.CopyStyle with the same filter of fill, opacity, text
 * style and stroke. Reset restores part of the initial values.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Represetns the service that holds/creates values to the objects.
    /// </summary>
    public class DefaultValuesService : IDefaultValuesService
    {
        /// <summary>
        /// The single instance that all copies read or write; Values hands it out as object, not a
        /// copy.
        /// </summary>
        ValuesObject values = new ValuesObject();

        /// <summary>
        /// Implements the stroke, fill and text interfaces with the same style properties a styled
        /// element exposes, so it can stand on either side of CopyStyle.
        /// </summary>
        public class ValuesObject : CoreObject, ISupportStroke, ISupportFill, ISupportText, ISupportStroke_Ex
        {
            /// <summary>
            /// Stroke and fill both start as black.
            /// </summary>
            private FillPattern stroke = FillPattern.Black;
            private LinePattern strokePattern = LinePattern.Solid;
            private double strokePatternOffset;
            private double strokeWidth = 1.0;
            private FillPattern fill = FillPattern.Black;
            private string fontFamily = "Arial";
            /// <summary>
            /// Initial font size; Reset writes the same literal, so both places must change
            /// together.
            /// </summary>
            private double fontSize = 13.333333333333334;
            private bool isBold;
            private bool isItalic;
            private bool isUnderline;
            private bool isStrikeThrough;
            private StrokeCap strokeCap;
            private StrokeJoin strokeJoin;

            public FillPattern Stroke
            {
                get
                {
                    return stroke;
                }

                set
                {
                    // FillPattern properties go through SetSealableProperty, every other setter
                    // here through SetProperty; a new fill-type property should follow the same
                    // split.
                    SetSealableProperty(ref stroke, value, InvalidateMode.Visuals);
                }
            }

            public LinePattern StrokePattern
            {
                get
                {
                    return strokePattern;
                }

                set
                {
                    // Each setter passes InvalidateMode.Visuals, so a change is reported as a
                    // visual change only.
                    SetProperty(ref strokePattern, value, InvalidateMode.Visuals);
                }
            }

            public double StrokePatternOffset
            {
                get
                {
                    return strokePatternOffset;
                }

                set
                {
                    SetProperty(ref strokePatternOffset, value, InvalidateMode.Visuals);
                }
            }

            public double StrokeWidth
            {
                get
                {
                    return strokeWidth;
                }

                set
                {
                    SetProperty(ref strokeWidth, value, InvalidateMode.Visuals);
                }
            }

            public FillPattern Fill
            {
                get
                {
                    return fill;
                }

                set
                {
                    SetSealableProperty(ref fill, value, InvalidateMode.Visuals);
                }
            }

            public string FontFamily
            {
                get
                {
                    return fontFamily;
                }

                set
                {
                    SetProperty(ref fontFamily, value, InvalidateMode.Visuals);
                }
            }

            public double FontSize
            {
                get
                {
                    return fontSize;
                }

                set
                {
                    SetProperty(ref fontSize, value, InvalidateMode.Visuals);
                }
            }

            public bool IsBold
            {
                get
                {
                    return isBold;
                }

                set
                {
                    SetProperty(ref isBold, value, InvalidateMode.Visuals);
                }
            }

            public bool IsItalic
            {
                get
                {
                    return isItalic;
                }

                set
                {
                    SetProperty(ref isItalic, value, InvalidateMode.Visuals);
                }
            }

            public bool IsUnderline
            {
                get
                {
                    return isUnderline;
                }

                set
                {
                    SetProperty(ref isUnderline, value, InvalidateMode.Visuals);
                }
            }

            public bool IsStrikeThrough
            {
                get
                {
                    return isStrikeThrough;
                }

                set
                {
                    SetProperty(ref isStrikeThrough, value, InvalidateMode.Visuals);
                }
            }

            public StrokeCap StrokeCap
            {
                get
                {
                    return strokeCap;
                }

                set
                {
                    SetProperty(ref strokeCap, value, InvalidateMode.Visuals);
                }
            }

            public StrokeJoin StrokeJoin
            {
                get
                {
                    return strokeJoin;
                }

                set
                {
                    SetProperty(ref strokeJoin, value, InvalidateMode.Visuals);
                }
            }
        }

        /// <summary>
        /// Typed as object; callers cast or pass it to CopyStyle to reach the style properties.
        /// </summary>
        public object Values
        {
            get
            {
                return values;
            }
        }

        public void SetDefaultValuesTo(object target)
        {
            // The four StyleCopyFilter flags are combined with a bitwise or, so one call copies
            // all groups from the defaults onto target.
            DrawingStyleUtilities.CopyStyle(Values, target, StyleCopyFilter.Fill | StyleCopyFilter.Opacity | StyleCopyFilter.TextStyle | StyleCopyFilter.Stroke);
        }

        public void SetDefaultValuesFrom(object target)
        {
            // Reverse direction: the target's style overwrites the shared defaults, so later
            // SetDefaultValuesTo calls pass this style on.
            DrawingStyleUtilities.CopyStyle(target, values, StyleCopyFilter.Fill | StyleCopyFilter.Opacity | StyleCopyFilter.TextStyle | StyleCopyFilter.Stroke);
        }

        /// <summary>
        /// Restores fill, stroke, stroke width, font family, font size, bold, italic, cap and join;
        /// stroke pattern, pattern offset, underline and strikethrough keep their current values.
        /// </summary>
        public void Reset()
        {
            // Each assignment goes through its setter, so changed values raise their usual
            // notifications.
            values.Fill = FillPattern.Black;
            values.Stroke = FillPattern.Black;
            values.StrokeWidth = 1;
            values.FontFamily = "Arial";
            values.FontSize = 13.333333333333334;
            values.IsBold = false;
            values.IsItalic = false;
            values.StrokeCap = StrokeCap.Butt;
            values.StrokeJoin = StrokeJoin.Miter;            
        }
    }
}
