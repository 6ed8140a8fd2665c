/*
 * Uses the base circle handle with a Dp(60) radius. Its normal colour is parsed from a hex string
 * and converted to an Android colour, while the highlight stays the base default.
 */
using System.Drawing;
using Android;
using Belrelio.Drawing.DesignTime;
using Android.Graphics;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(SwitchModeAdorner))]
    public class SwitchModeAdornerProvider : PointAdornerUIProviderBase<SwitchModeAdorner>
    {
        protected override float GetRadius(SwitchModeAdorner adorner)
        {
            return AndroidConvert.Dp(60);
        }


        protected override Android.Graphics.Color Color
        {
            get
            {
                return AndroidGraphicsConverters.AsAndroidColor(Belrelio.Color.ParseColor("#50397dd4"), 1);
            }
        }
    }
}
