/*
 * Edits a MultiStepLinearFill, adding an angle in degrees on top of the stop editing it inherits
 * from the gradient editor model. The angle is read from and written to the fill's start and end
 * points in the unit square. SetFillType builds a new horizontal linear fill whose stops come from
 * the previous fill when there is one.
 */
namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines style that colors are located on a straight line.
    /// </summary>
    public class LinearFillEditorModel : GradientFillEditorModel<MultiStepLinearFill>
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="service">The fill editor service.</param>
        public LinearFillEditorModel(IContainer container, FillEditorService service) : base(container, service)
        {
        }

        /// <summary>
        /// Gets or sets a gradient angle in degrees.
        /// </summary>
        public double Angle
        {
            get
            {
                if (Fill == null)
                {
                    return 0;
                }
                else
                {
                    // The angle of the start-to-end vector is converted to degrees; C# remainder
                    // keeps the sign, so a negative angle stays negative.
                    return GeometryUtilities.ConvertToDegrees((Fill.EndPoint - Fill.StartPoint).Angle) % 360;
                }
            }
            set
            {
                if (Fill != null)
                {
                    var newStyle = Fill.GetTypedClone();
                    // Both points lie on a circle of radius 0.5 around the unit square's centre,
                    // facing each other across it: the start at value + 180 degrees, the end at
                    // value.
                    newStyle.StartPoint = new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(value + 180));
                    newStyle.EndPoint = new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(value));

                    // The cast expects AlignToBounds to hand back a MultiStepLinearFill.
                    newStyle = newStyle.AlignToBounds(new Rectangle2D(0, 0, 1, 1)) as MultiStepLinearFill;
                    newStyle.Seal();
                    Fill = newStyle;
                }
            }
        }

        /// <inheritdoc/>
        public override void UpdateCore()
        {
            base.UpdateCore();
            // Angle is raised after the base update because it is derived from the fill.
            RaisePropertyChanged(nameof(Angle));
        }

        /// <inheritdoc/>
        public override void SetFillType()
        {
            // Only when the source is enabled; the new fill runs from the left centre to the right
            // centre of the unit square.
            if(Service.Source.IsEnabled)
            {
                var orig = Service.Fill;
                MultiStepLinearFill newFill = new MultiStepLinearFill();
                newFill.StartPoint = new Vector2D(0, 0.5);
                newFill.EndPoint = new Vector2D(1, 0.5);
                // With no previous fill, the service's default start and end colours are used.
                if (orig == null)
                {
                    newFill.Stops.Add(new GradientFillStop(Service.DefaultStartColor, 0));
                    newFill.Stops.Add(new GradientFillStop(Service.DefaultEndColor, 1));
                }
                else
                {
                    // A radial fill's stops are copied, keeping its colours and offsets.
                    if (orig is RadialFill)
                    {
                        (orig as RadialFill).Stops.CloneTo(newFill.Stops);
                    }
                    else
                    {
                        // Other fills give their replacement colour, or black if transparent, made
                        // fully opaque. The end colour is white when the channel sum is below 384,
                        // e.g. (200, 50, 50) sums to 300 and gets white, and black otherwise.
                        var color = FillPattern.IsFillTransparent(orig) ? Color.Black : orig.GetReplaceColor();
                        
                        color = Color.FromArgb(255, color.R, color.G, color.B);
                        var white = color.R + color.B + color.G < (128 + 128 + 128) ? Color.White : Color.Black;

                        newFill.Stops.Add(new GradientFillStop(color, 0));
                        newFill.Stops.Add(new GradientFillStop(white, 1));
                    }
                }

                Service.Fill = newFill;
                // The last stop is selected after the new fill is set.
                StopIndex = newFill.Stops.Count - 1;
            }
        }

        /// <inheritdoc/>
        public override string IconGlyph => "\uE040";
    }
}
