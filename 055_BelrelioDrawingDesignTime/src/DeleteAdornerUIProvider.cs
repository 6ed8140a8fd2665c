/*
 * Delete button drawn by the icon base class. This class supplies the glyph text; the pressed
 * colour is used while IsPressed and the background colour otherwise.
 */
using System.Drawing;
using Android;
using Android.Graphics;
using Belrelio;
using Belrelio.Core;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(DeleteAdorner))]
    public class DeleteAdornerUIProvider : IconAdornerUIProvider<DeleteAdorner>
    {
        public override string IconText
        {
            get { return "c"; }
        }

        public override Android.Graphics.Color PressedColor
        {
            get { return Android.Graphics.Color.ParseColor("#FF800000"); }
        }

        public override Android.Graphics.Color BackgroundColor
        {
            get { return Android.Graphics.Color.ParseColor("#FFCC0000"); }
        }
    }
}
