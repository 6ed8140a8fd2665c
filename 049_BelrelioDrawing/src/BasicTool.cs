/*
 * Base tool whose mouse, keyboard and double-click handlers do nothing except the wheel. The wheel
 * zooms with Ctrl, pans horizontally with Shift, and otherwise pans vertically, all through the
 * view surface's View. The surface is a plain settable field, so it must be assigned before a
 * wheel event arrives. The tool reports the view as not hit-test visible.
 */
using System;
using System.Linq;
using System.Windows;

namespace Belrelio.Drawing
{
    public abstract class BasicTool : Tool
    {
        private IViewSurface viewSurface;


        public BasicTool(IContainer container)
            : base(container)
        {
        }


        public override IViewSurface ViewSurface
        {
            get
            {
                return viewSurface;
            }
            set
            {
                viewSurface = value;
            }
        }
        public override void MouseDown(MouseData data)
        {
        }
        public override void MouseUp(MouseData data)
        {
        }
        public override void MouseMove(MouseData data)
        {
        }
        public override void MouseRightButtonDown(MouseData data)
        {
        }
        public override void MouseRightButtonUp(MouseData data)
        {
        }
        public override void KeyUp(KeyboardData data)
        {
        }
        public override void KeyDown(KeyboardData data)
        {
        }

        /// <summary>
        /// Zoom is multiplicative: a wheel delta of 120 at scale 1 gives 1 × (1 + 0.36) = 1.36. The
        /// result is clamped to the range 0.1 to 10 and anchored at the pointer position. Ctrl
        /// takes precedence over Shift.
        /// </summary>
        public override void MouseWheel(MouseData data)
        {
            if(data.CtrlPressed)
            {
                double minScale = 10;
                double maxScale = 0.1;
                double m = ViewSurface.View.Zoom.Scale * (1 + (data.WheelDelta * 0.003));
                ViewSurface.View.ChangeZoom(data.Position, Math.Min(minScale, Math.Max(maxScale, m)));
            }
            else if(data.ShiftPressed)
            {
                // The raw wheel delta is used directly as the pan distance.
                ViewSurface.View.PanView(new Vector2D(data.WheelDelta, 0));
            }
            else
            {
                ViewSurface.View.PanView(new Vector2D( 0, data.WheelDelta));
            }
        }

        public override void DoubleClick(MouseData data)
        {
        }
        public override bool IsViewHitTestVisible
        {
            get
            {
                return false;
            }
        }
    }
}
