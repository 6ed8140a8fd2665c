/*
 * Smart-tag button drawn and hit-tested by the icon base class around ViewPoint. This class gives
 * the glyph text, and the pressed colour is used while IsPressed.
 */
using System.Drawing;
using Android;
using Android.Graphics;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(SmartTagAdorner))]
    public class SmartTagAdornerUIProvider : IconAdornerUIProvider<SmartTagAdorner>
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
