/*
 * Editor model for radial gradient fills. It shows Center and Radius, stored as fractions, as
 * percentages, and replaces Fill with a changed, sealed copy on each edit. SetFillType converts
 * whatever fill the service holds into a radial gradient, reusing stops or colours from that fill.
 */
namespace Belrelio.Drawing
{
    public class RadialFillEditorModel : GradientFillEditorModel<RadialFill>
    {
        public RadialFillEditorModel(IContainer container, FillEditorService service) : base(container, service) { }

        public double CenterX
        {
            // Returns 0 when there is no fill; otherwise scales by 100, so a centre x of 0.25
            // shows as 25.
            get => Fill == null ? 0 : Fill.Center.X * 100.0;
            set
            {
                // Unchanged values are skipped. Otherwise the percentage is divided by 100 and a
                // new sealed fill is assigned.
                if (value != CenterX)
                    Fill = Fill.ChangeAndSeal(f => f.Center = new Vector2D(value / 100.0, f.Center.Y));
            }
        }

        public double CenterY
        {
            get => Fill == null ? 0 : Fill.Center.Y * 100.0;
            set
            {
                if (value != CenterY)
                    Fill = Fill.ChangeAndSeal(f => f.Center = new Vector2D(f.Center.X, value / 100.0));
            }
        }

        public double Radius
        {
            get => Fill == null ? 0 : Fill.Radius * 100.0;
            set
            {
                if (value != Radius)
                    Fill = Fill.ChangeAndSeal(f => f.Radius = value / 100.0);
            }
        }

        /// <summary>
        /// Raises the radial-specific properties after the base class has updated its own
        /// properties.
        /// </summary>
        public override void UpdateCore()
        {
            base.UpdateCore();

            RaisePropertyChanged(nameof(CenterX));
            RaisePropertyChanged(nameof(CenterY));
            RaisePropertyChanged(nameof(Radius));
        }

        public override void SetFillType()
        {
            // Does nothing while the source is disabled.
            if (Service.Source.IsEnabled)
            {
                FillPattern fill = Service.Fill;

                // The new fill is centred at (0.5, 0.5) with radius 0.5.
                RadialFill newFill = new RadialFill 
                {
                    Center = new Vector2D(0.5, 0.5),
                    Radius = 0.5
                };

                // Stops come from the service defaults when there is no fill, from a copy of the
                // existing stops for any gradient, and otherwise from the fill's replacement
                // colour.
                if (fill == null)
                {
                    newFill.Stops.Add(new GradientFillStop(Service.DefaultStartColor, 0));
                    newFill.Stops.Add(new GradientFillStop(Service.DefaultEndColor, 1));
                }
                else if (fill is GradientFillBase)
                {
                    (fill as GradientFillBase).Stops.CloneTo(newFill.Stops);
                }
                else
                {
                    // A transparent fill starts from black. The alpha is then forced to 255, so
                    // the first stop is always opaque.
                    Color color = FillPattern.IsFillTransparent(fill) ? Color.Black : fill.GetReplaceColor();
                    color = Color.FromArgb(255, color.R, color.G, color.B);

                    // Picks a contrasting end colour by the channel sum against 384. For example,
                    // (100, 50, 20) sums to 170 and gets white, while (200, 200, 200) sums to 600
                    // and gets black.
                    Color color2 = (color.R + color.B + color.G) < 128 * 3 ? Color.White : Color.Black;

                    newFill.Stops.Add(new GradientFillStop(color, 0));
                    newFill.Stops.Add(new GradientFillStop(color2, 1));
                }
                Service.Fill = newFill;
                // Selects the last stop of the new fill.
                StopIndex = newFill.Stops.Count - 1;
            }
        }

        public override string IconGlyph => "\uE044";
    }
}
