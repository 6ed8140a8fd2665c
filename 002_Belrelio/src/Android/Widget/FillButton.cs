/*
 * Clickable swatch view that previews a FillPattern. Setting Fill raises a change and invalidates
 * the view. OnDraw then paints a white rectangle with a black outline inside the padding, with the
 * fill pattern drawn over it one pixel further in.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Android.Widget
{
	public class FillButton : BView
	{
		FillPattern fill;

		public FillButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			Init();
		}

		public FillButton(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Init();
		}

		private void Init()
		{
			SetMinimumHeight(AndroidConvert.Dp(40));
			SetMinimumWidth(AndroidConvert.Dp(100));
			// Forces software rendering for this view instead of a hardware layer.
			SetLayerType(LayerType.Software, null);
			Clickable = true;
			SetPadding(AndroidConvert.Dp(5), AndroidConvert.Dp(5), AndroidConvert.Dp(5), AndroidConvert.Dp(5));
		}

		public FillPattern Fill
		{
			get { return fill; }
			set
			{
				if (fill != value)
				{
					fill = value;
					RaisePropertyChanged(nameof(Fill));
					Invalidate();
				}
			}
		}

		protected override void OnDraw(Canvas canvas)
		{
			using (var drawingContext = new Belrelio.Drawing.DrawingContext(canvas))
			{
				drawingContext.DrawRectangle(new Vector2D(PaddingLeft, PaddingTop), new Vector2D(Width - PaddingRight - PaddingLeft, Height - PaddingBottom - PaddingTop), 0, Belrelio.Drawing.FillPattern.White, Pen.Black);
				// Inset by one pixel on each side so the outer black border stays visible; for
				// example, a view 100 wide with 5 padding gives an outer width of 90 and an inner
				// width of 88.
				drawingContext.DrawRectangle(new Vector2D(1 + PaddingLeft, 1 + PaddingTop), new Vector2D(Width - 2 - PaddingRight - PaddingLeft, Height - 2 - PaddingBottom - PaddingTop), 1, Fill, Pen.Black);
			}
		}
	}
}
