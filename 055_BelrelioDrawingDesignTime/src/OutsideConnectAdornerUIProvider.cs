/*
 * Icon button for OutsideConnectAdorner. The icon base class draws and hit-tests it from
 * ViewPoint; this class only picks the glyph text and the pressed and normal fill colours.
 */
using System.Drawing;
using Android;
using Android.Graphics;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(OutsideConnectAdorner))]
    public class OutsideConnectAdornerUIProvider : IconAdornerUIProvider<OutsideConnectAdorner>
    {
        public override string IconText
        {
            get { return "a"; }
        }

        public override Android.Graphics.Color PressedColor
        {
            get { return Android.Graphics.Color.ParseColor("#FF096100"); }
        }

        public override Android.Graphics.Color BackgroundColor
        {
            get { return Android.Graphics.Color.ParseColor("#FF298100"); }
        }
    }
}
