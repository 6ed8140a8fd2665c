/*
 * Shared base for fills built from an ordered list of colour stops. The Absolute flag decides
 * whether the fill counts as placed in absolute coordinates.
 */
using System.ComponentModel;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    public abstract class GradientFillBase : FillPattern, IGradientFillStopFill
    {
        private GradientFillStopCollection stops = new GradientFillStopCollection();

        [StoredProperty]
        public GradientFillStopCollection Stops
        {
            get { return stops; }
        }

        private bool absolute;

        [StoredProperty]
        [DefaultValue(false)]
        public bool Absolute
        {
            get { return absolute; }
            set
            {
                CheckIsNotSealed();
                if (absolute != value)
                {
                    absolute = value;
                }
            }
        }

        /// <summary>
        /// Averages every channel, alpha included, over all stops and truncates the result. An
        /// opaque black stop and an opaque white stop give 127 for red, green and blue, with alpha
        /// 255.
        /// </summary>
        public override Color GetReplaceColor()
        {
            double r = 0, g = 0, b = 0, a = 0;
            foreach (var stop in this.Stops)
            {
                r += stop.Color.R;
                g += stop.Color.G;
                b += stop.Color.B;
                a += stop.Color.A;
            }
            var count = this.Stops.Count;
            return Color.FromArgb((byte)(a / count), (byte)(r / count), (byte)(g / count), (byte)(b / count));
        }

        public override bool IsInAbsoluteCoordinates
        {
            get { return Absolute; }
        }
    }
}
