/*
 * Edits a radial gradient fill through the shared fill editor service, showing its center and
 * radius as percentages of the stored fractional values. Each setter swaps Fill for a sealed,
 * modified copy made by ChangeAndSeal instead of changing it in place. UpdateCore re-raises
 * notifications for the three derived properties. SetFillType turns the service's current fill
 * into a centered radial gradient, keeping gradient stops where it can.
 */
namespace Belrelio.Drawing
{
    public class RadialFillEditorModel : GradientFillEditorModel<RadialFill>
    {
        #region Constructor

        public RadialFillEditorModel(IContainer container, FillEditorService service)
            : base(container, service)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Center.X is stored as a fraction, so 0.5 reads as 50; setting 25 stores 0.25 and keeps
        /// Center.Y.
        /// </summary>
        public double CenterX
        {
            get
            {
                if (Fill == null)
                    return 0.0;

                return Fill.Center.X * 100.0;
            }
            set
            {
                // When the percentage is unchanged, no new sealed copy is made.
                if (value != CenterX)
                    Fill = Fill.ChangeAndSeal(f => f.Center = new Vector2D(value / 100.0, f.Center.Y));
            }
        }

        public double CenterY
        {
            get
            {
                if (Fill == null)
                    return 0.0;

                return Fill.Center.Y * 100.0;
            }
            set
            {
                if (value != CenterY)
                    Fill = Fill.ChangeAndSeal(f => f.Center = new Vector2D(f.Center.X, value / 100.0));
            }
        }

        public double Radius
        {
            get
            {
                if (Fill == null)
                    return 0.0;

                return Fill.Radius * 100.0;
            }
            set
            {
                if (value != Radius)
                    Fill = Fill.ChangeAndSeal(f => f.Radius = value / 100.0);
            }
        }

        #endregion

        #region Overrides

        public override void UpdateCore()
        {
            base.UpdateCore();

            // These values are computed from Fill, so they are notified here after the base
            // update.
            RaisePropertyChanged(nameof(CenterX));
            RaisePropertyChanged(nameof(CenterY));
            RaisePropertyChanged(nameof(Radius));
        }

        public override void SetFillType()
        {
            if (Service.Source.IsEnabled)
            {
                var fill = Service.Fill;
                // The gradient is centered at (0.5, 0.5) with radius 0.5, so it reaches the edges
                // of a 0 to 1 box.
                var radialFill = new RadialFill()
                {
                    Center = new Vector2D(0.5, 0.5),
                    Radius = 0.5
                };

                if (fill == null)
                {
                    radialFill.Stops.Add(new GradientFillStop(Service.DefaultStartColor, 0));
                    radialFill.Stops.Add(new GradientFillStop(Service.DefaultEndColor, 1));
                }
                else if (fill is GradientFillBase)
                {
                    (fill as GradientFillBase).Stops.CloneTo(radialFill.Stops);
                }
                else
                {
                    // A non-gradient fill gives an opaque start color, and the end stop contrasts
                    // with it: channels 100+50+30=180 are under 384, giving white, while
                    // 200+200+200=600 gives black.
                    var c = FillPattern.IsFillTransparent(fill) ? Color.Black : fill.GetReplaceColor();
                    c = Color.FromArgb(255, c.R, c.G, c.B);
                    var c2 = c.R + c.B + c.G < 384 ? Color.White : Color.Black;
                    radialFill.Stops.Add(new GradientFillStop(c, 0));
                    radialFill.Stops.Add(new GradientFillStop(c2, 1));
                }

                Service.Fill = radialFill;

                // Points StopIndex at the last stop, which is 1 when two stops were added.
                StopIndex = radialFill.Stops.Count - 1;
            }
        }

        public override string IconGlyph
        {
            get { return "\xE044"; }
        }

        #endregion
    }
}
