/*
 * Provides the editor model for multi-stop linear gradients. It exposes the gradient direction as
 * an angle in degrees. When this fill type is chosen, it builds a horizontal gradient whose stops
 * are derived from the previous fill.
 */
namespace Belrelio.Drawing
{
    using Belrelio;

    public class LinearFillEditorModel : GradientFillEditorModel<MultiStepLinearFill>
    {
        public LinearFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
        }

        public double Angle
        {
            get
            {
                if (this.Fill == null)
                {
                    return 0.0;
                }

                // Returns the angle of the vector from start point to end point. The C# remainder
                // keeps the sign, so -90 stays -90 rather than becoming 270.
                return GeometryUtilities.ConvertToDegrees((this.Fill.EndPoint - this.Fill.StartPoint).Angle) % 360.0;
            }

            set
            {
                if (this.Fill != null)
                {
                    var cloned = (MultiStepLinearFill)this.Fill.GetTypedClone();
                    // Places start and end opposite each other on a circle of radius 0.5 around
                    // the unit square's center. For 0 degrees, start is about (0, 0.5) and end is
                    // (1, 0.5), the same points SetFillType uses. The result is then aligned to
                    // the unit rectangle.
                    cloned.StartPoint = new Vector2D(.5, .5) + Vector2D.FromPolar(.5, GeometryUtilities.ConvertToRadians(value + 180));
                    cloned.EndPoint = new Vector2D(.5, .5) + Vector2D.FromPolar(.5, GeometryUtilities.ConvertToRadians(value));
                    cloned = cloned.AlignToBounds(new Rectangle2D(0, 0, 1, 1)) as MultiStepLinearFill;
                    cloned.Seal();
                    this.Fill = cloned;
                }
            }
        }

        public override void UpdateCore()
        {
            base.UpdateCore();
            this.RaisePropertyChanged("Angle");
        }

        public override void SetFillType()
        {
            if (this.Service.Source.IsEnabled)
            {
                var fill = this.Service.Fill;
                var newFill = new MultiStepLinearFill
                {
                    StartPoint = new Vector2D(0, .5),
                    EndPoint = new Vector2D(1, .5)
                };

                if (fill == null)
                {
                    newFill.Stops.Add(new GradientFillStop(this.Service.DefaultStartColor, 0));
                    newFill.Stops.Add(new GradientFillStop(this.Service.DefaultEndColor, 1));
                }
                else if (fill is RadialFill)
                {
                    var oldRadial = fill as RadialFill;
                    // The radial fill's stops are copied across.
                    oldRadial.Stops.CloneTo(newFill.Stops);
                }
                else
                {
                    // Any other fill gives one opaque color, or black if the fill is transparent,
                    // plus a contrasting end color. The end is white when R+G+B is below 384,
                    // otherwise black; for example, (200, 100, 50) sums to 350 and pairs with
                    // white.
                    var color = FillPattern.IsFillTransparent(fill) ? Color.Black : fill.GetReplaceColor();
                    color = Color.FromArgb(255, color.R, color.G, color.B);
                    var secondColor = color.R + color.B + color.G < 384
                        ? Color.White
                        : Color.Black;

                    newFill.Stops.Add(new GradientFillStop(color, 0));
                    newFill.Stops.Add(new GradientFillStop(secondColor, 1));
                }

                this.Service.Fill = newFill;
                // Makes the last stop the selected one.
                this.StopIndex = newFill.Stops.Count - 1;
            }
        }

        public override string IconGlyph
        {
            get
            {
                return "\ue040";
            }
        }
    }
}
