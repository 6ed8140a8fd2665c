/*
 * Draws one FillPattern as a framed swatch and serves as the item view for fill lists through
 * IItemView, whose Value reads and writes the same Fill. Setting a different Fill raises "Fill"
 * and invalidates the view so it redraws.
 */
using System.Runtime;
 
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Core;

namespace Android.Widget
{
	public class ColorRectView : BView, IItemView<FillPattern>
	{
		FillPattern fill;

		public ColorRectView (Context context, IAttributeSet attrs=null):base(context, attrs)
		{ 
			this.SetLayerType(LayerType.Software, null);
			this.SetMinimumWidth(10);
			this.SetMinimumHeight(10);
		}

		public FillPattern Fill
		{
			get { return fill; }
			set
			{
				if (fill != value)
				{
					fill = value;
					this.RaisePropertyChanged("Fill");
					this.Invalidate();
				}
			}
		}

		#region IItemView implementation
		FillPattern IItemView<FillPattern>.Value
		{
			get
			{
				return this.fill;
			}
			set
			{
				Fill = value;
			}
		}
		#endregion

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			int size = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec);
			// When the height spec carries size 0, the view becomes square using the width, e.g.
			// 80 by 0 measures 80 by 80.
			if (View.MeasureSpec.GetSize(heightMeasureSpec) == 0)
				base.SetMeasuredDimension(size, size);
		}

		protected override void OnDraw(Android.Graphics.Canvas canvas)
		{
			using (var c = new Belrelio.Drawing.DrawingContext(canvas))
			{
				// Selection shows as a 1 px blue border: the blue rectangle covers the padded area
				// and the black-outlined fill is drawn over it, inset by 1 px on every side.
				var rect = new Rectangle2D(PaddingLeft, PaddingTop, Width - PaddingLeft - PaddingRight, Height - PaddingTop - PaddingBottom);
				if (Selected)
				{
					c.DrawRectangle(rect.Location, rect.Size, 0, FillPattern.Blue, null);
				}
				c.DrawRectangle(rect.Location + new Vector2D(1, 1), rect.Size - new Vector2D(2, 2), 0, Fill, Pen.Black);
			}
		}
	}
}
