/*
 * Item view that previews one LinePattern: it paints a white, black-outlined box filling the view
 * and a black 2-wide line across its middle, dashed with Value.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Android.Widget
{
    

    public class DashView: Android.Views.View, IItemView<LinePattern>
    {
        public DashView(Context context, IAttributeSet attrs = null)
           : base(context, attrs)
        {
            Init();
        }

        public DashView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        private void Init()
        {
            // Sets a 40 dp minimum height, converted to pixels by AndroidConvert.Dp.
            SetMinimumHeight(AndroidConvert.Dp(40));
            // Software layer type makes OnDraw render without hardware acceleration.
            SetLayerType(LayerType.Software, null);
        }
        public LinePattern Value { get; set; }
       
        protected override void OnDraw(Canvas canvas)
        {
            using (DrawingContext dc = new DrawingContext(canvas))
            {
                dc.DrawRectangle(new Vector2D(0, 0), new Vector2D(Width, Height), 0, FillPattern.White, Pen.Black);
                // The line is inset 5 on each side at integer half height, so a 200×41 view draws
                // from (5,20) to (195,20).
                dc.DrawLine(new Vector2D(5, Height / 2), new Vector2D(Width - 5, Height / 2), new Pen(FillPattern.Black, 2.0, Value, 0, StrokeCap.Round, StrokeJoin.Round));
            }
        }

    }
}
