/*
 * Shows a callout next to an element with its location, size or rotation, chosen by the kind fixed
 * at construction. Each update reads the element's logical bounds and places the callout above,
 * below or at the centre of its view box. Location and size values are multiplied by the snap
 * service's scale and formatted in its drawing unit.
 */
using System;

namespace Belrelio.Drawing
{
    public class TextHintAdorner : TextAdornerBase
    {
        private readonly TextHindAdornerKind kind;
        private const TextHintAdornerPosition DefaultPosition = TextHintAdornerPosition.Over;
        private const double CalloutSizeForPosition = 50.0;
        
        public TextHintAdorner(IContainer container, IDrawingElement element, TextHindAdornerKind kind)
            : base(container, element, "StartPoint,EndPoint", InvalidateMode.Geometry | InvalidateMode.Update)
        {
            this.kind = kind;
            this.Position = TextHintAdornerPosition.Over;            
        }

        public TextHintAdornerPosition Position { get; set; }

        protected override void UpdateCore()
        {
            LogicalBounds rect = Container.Resolve<IMoveBehaviour>(this.Element).GetLogicalBounds();

            Rectangle2D r = this.View.ToView(rect.GetBoundingBox());

            MeasureUnit measureUnit;
            double scale;
            TextHintAdornerPosition position = this.Position;
            switch (position)
            {
                case TextHintAdornerPosition.Under:
                    this.Point = r.BottomCenter + new Vector2D(0, CalloutSizeForPosition);
                    break;
                case TextHintAdornerPosition.Center:
                    this.Point = r.Center;
                    break;
                case TextHintAdornerPosition.Over:
                    Vector2D p = r.TopCenter - new Vector2D(0, CalloutSizeForPosition);

                    // When the callout is too close to the top, it moves to Y 50 and beside the
                    // box: 150 to the left of the box's left edge when that edge is beyond X 300,
                    // otherwise 150 past its right edge. For example, a box at X 100 that is 200
                    // wide gives X 450.
                    if (p.Y < 30)
                    {
                        p.Y = CalloutSizeForPosition;

                        p.X = r.X > 300 ? r.X - 150 : r.X + r.Width + 150;
                    }
                    this.Point = p;
                    break;
            }

            var snapService = this.Container.Resolve<ISnapService>();
            measureUnit = snapService.DrawingMeasureUnit;
            scale = snapService.Scale;

            switch (this.kind)
            {
                case TextHindAdornerKind.Location:
                    this.Text =
                        "X: " + this.FormatDouble(rect.Location.X * scale, measureUnit) +
                        "  Y: " + this.FormatDouble(rect.Location.Y * scale, measureUnit);
                    break;
                case TextHindAdornerKind.Size:
                    this.Text =
                        "W: " + this.FormatDouble(rect.Size.X * scale, measureUnit) +
                        "  H: " + this.FormatDouble(rect.Size.Y * scale, measureUnit);
                    break;
                case TextHindAdornerKind.Rotation:
                    // Rotation is shown unscaled and as a whole number of degrees.
                    this.Text = this.FormatDouble(rect.Rotation, false) + "°";
                    break;
            }
        }

        private string FormatDouble(double value, MeasureUnit unit)
        {
            // Values are converted from the default unit to the drawing unit, then suffixed with
            // that unit's short name.
            return FormatDouble(MeasureUnit.ConvertTo(MeasureUnit.DefaultUnit, unit, value)) + unit.ShortName;
        }

        private int ClampDouble(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        private string FormatDouble(double value, bool supportFraction = true, int maxDecimalDigits = 4)
        {
            double order = (Math.Log10(Math.Abs(value) + 0.0001));
            // The number of decimals is 3 - floor(log10(|value|)), clamped to 0..4; for example,
            // 123.456 gives 1 decimal and "123.5", and 0.5 gives 4. The added 0.0001 keeps log10
            // defined at zero.
            int decimals = ClampDouble(-(int)Math.Floor(order) + 3, 0, maxDecimalDigits);
            string format = "{0:0}";
            if (supportFraction)
            {
                format = "{0:0." + new string('#', decimals) + "}";
            }
            // '#' digits drop trailing zeros, and string.Format uses the current culture's decimal
            // separator.
            return string.Format(format, value);
        }
    }
}
