/*
 * Shows the aim point as the base circle handle, with a 10 mm radius, in red.
 */
using Android;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(AimAdorner))]
    public class AimAdornerUIProvider : PointAdornerUIProviderBase<AimAdorner>
    {
        protected override Android.Graphics.Color Color
        {
            get
            {
                return Android.Graphics.Color.Red;
            }
        }

        /// <summary>
        /// The highlight colour equals the normal one, so pointer-over does not change the hue; the
        /// base draw still varies alpha when the handle is pressed.
        /// </summary>
        protected override Android.Graphics.Color HighitedColor
        {
            get
            {
                return Android.Graphics.Color.Red;
            }
        }

        protected override float GetRadius(AimAdorner adorner)
        {
            return ToPixel(10);
        }
    }
}
