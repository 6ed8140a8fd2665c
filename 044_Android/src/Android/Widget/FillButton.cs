/*
 * A clickable view that paints a swatch of its fill pattern. Each draw records a white,
 * black-outlined rectangle inside the padding, then a rectangle inset by one pixel and filled with
 * the current pattern, and replays the recorded picture onto the canvas. Setting Fill to a
 * different pattern raises a change notification and requests a redraw.
 */
using System;
using Android.Content;
using Android.Util;
using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing;
using Android.Runtime;

namespace Android.Widget
{
	public class FillButton : BView
	{
		FillPattern fill;
		
		public FillButton ( Context context,IAttributeSet attrs = null):base(context,attrs)
		{
			Init ();
		}
		public FillButton(IntPtr javaReference, JniHandleOwnership transfer):base(javaReference,transfer)
		{
			Init ();
		}

		void Init()
		{
			this.SetMinimumHeight (AndroidConvert.Dp (40));
			this.SetMinimumWidth (AndroidConvert.Dp (100));
			SetLayerType (Android.Views.LayerType.Software,null);
			
			this.Clickable = true;
			this.SetPadding ( AndroidConvert.Dp(5), AndroidConvert.Dp(5),  AndroidConvert.Dp(5),  AndroidConvert.Dp(5));
			
			
		}


		public FillPattern Fill
		{
			get{ return fill;}
			set
			{
				// An equal value skips both the notification and the repaint.
				if (fill != value) 
				{
					fill = value;
					RaisePropertyChanged ("Fill");
					this.Invalidate ();

				}

			}
		}
		
		protected override void OnDraw (Android.Graphics.Canvas canvas)
		{

			using (AndroidDrawingContext dc = new AndroidDrawingContext(Width,Height))
			{
				
				dc.BeginElement (true);
				dc.DrawRectangle (new Vector2D (PaddingLeft, PaddingTop), new Vector2D (Width - PaddingRight - PaddingLeft, Height - PaddingBottom - PaddingTop), 0,FillPattern.White, Pen.DefaultBlackPen);
				// Inset one pixel on each side, so the position moves by +1 and the size shrinks
				// by 2. With a width of 100 and padding of 5, the outer rectangle is at 5 with
				// size 90, and the inner one is at 6 with size 88.
				dc.DrawRectangle (new Vector2D (1+PaddingLeft, 1+PaddingTop), new Vector2D (Width - 2 - PaddingRight - PaddingLeft, Height-2 -PaddingBottom - PaddingTop), 1,Fill, Pen.DefaultBlackPen);
				dc.EndElement ();
				
				using (var picture = dc.EndPicture ())
				{
					canvas.DrawPicture (picture);
				}
			}
			

		}

	}
}
