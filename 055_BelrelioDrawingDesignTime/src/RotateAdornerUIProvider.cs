/*
 * Rotate button drawn and hit-tested by the icon base class. This class only supplies the glyph
 * text and the pressed and normal colours, chosen by the adorner's IsPressed state.
 */
using Android;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(RotateAdorner))]
    public class RotateAdornerUIProvider : IconAdornerUIProvider<RotateAdorner>
    {
        public override string IconText
        {
            get { return "d"; }
        }


        public override Android.Graphics.Color PressedColor
        {
            get { return Android.Graphics.Color.ParseColor("#FF7F0088"); }
        }

        public override Android.Graphics.Color BackgroundColor
        {
            get { return Android.Graphics.Color.ParseColor("#FFAF00B8"); }
        }
    }
}
