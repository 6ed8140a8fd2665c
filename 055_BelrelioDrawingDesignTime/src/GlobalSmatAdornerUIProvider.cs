/*
 * Same icon button as SmartTagAdornerUIProvider, with identical glyph text and colours, registered
 * for GlobalSmartTagAdorner. Drawing and hit testing come from the icon base class.
 */
using Android.Graphics;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(GlobalSmartTagAdorner))]
    public class GlobalSmatAdornerUIProvider : IconAdornerUIProvider<GlobalSmartTagAdorner>
    {
        public override string IconText
        {
            get { return "e"; }
        }

        public override Android.Graphics.Color PressedColor
        {
            get { return Android.Graphics.Color.ParseColor("#094da4"); }
        }

        public override Android.Graphics.Color BackgroundColor
        {
            get { return Android.Graphics.Color.ParseColor("#397dd4"); }
        }
    }
}
