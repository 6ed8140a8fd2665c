using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Represetns the service that holds/creates values to the objects.
    /// </summary>
    public class DefaultValuesService : IDefaultValuesService
    {
        ValuesObject values = new ValuesObject();

        /// <summary>
        /// Holds the styles given to newly created shapes; Reset restores them to the same values
        /// as these initializers.
        /// </summary>
        public class ValuesObject : CoreObject, ISupportStroke, ISupportFill, ISupportText, ISupportStroke_Ex
        {
            private FillPattern stroke = FillPattern.Black;
            private LinePattern strokePattern = LinePattern.Solid;
            private double strokePatternOffset;
            private double strokeWidth = 1.0;
            private FillPattern fill = FillPattern.Black;
            private string fontFamily = "Arial";
            private double fontSize = 13.333333333333334;
            private bool isBold;
            private bool isItalic;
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
                    // Stroke and Fill go through the sealable setter, unlike the other properties.
                    SetSealableProperty(ref stroke, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref strokePattern, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref strokePatternOffset, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref strokeWidth, value, InvalidateMode.ViewModel);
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
                    SetSealableProperty(ref fill, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref fontFamily, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref fontSize, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref isBold, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref isItalic, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref strokeCap, value, InvalidateMode.ViewModel);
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
                    SetProperty(ref strokeJoin, value, InvalidateMode.ViewModel);
                }
            }
        }

        public object Values
        {
            get
            {
                return values;
            }
        }

        public void SetDefaultValuesTo(object target)
        {
            // Only the standard, font and stroke style groups are copied, in both directions.
            DrawingStyleUtilities.CopyStyle(Values, target, StyleCopyFilter.StandardStyle | StyleCopyFilter.FontStyle | StyleCopyFilter.StrokeStyle);
        }

        public void SetDefaultValuesFrom(object target)
        {
            DrawingStyleUtilities.CopyStyle(target, values, StyleCopyFilter.StandardStyle | StyleCopyFilter.FontStyle | StyleCopyFilter.StrokeStyle);
        }

        public void Reset()
        {
            values.Fill = FillPattern.Black;
            values.Stroke = FillPattern.Black;
            values.StrokeWidth = 1;
            values.FontFamily = "Arial";
            values.FontSize = 13.333333333333334;
            values.IsBold = false;
            values.IsItalic = false;
            values.StrokeCap = StrokeCap.Flat;
            // Reset leaves StrokePattern and StrokePatternOffset at their current values.
            values.StrokeJoin = StrokeJoin.Miter;            
        }
    }
}
