/*
 * Builds an HSV color picker from two touch panels: a square whose X sets saturation and whose Y
 * sets value, and a strip below it whose X sets hue. A position change on either panel runs
 * SetFillByPosition, which turns the three coordinates into a SolidFill and raises "Fill".
 * Assigning Fill from outside runs SetupPanelsByFill, which moves both panels to match the color.
 * The shared inChange flag keeps these two paths from driving each other, and the panels'
 * BeginChange and EndChange notifications are passed on unchanged.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
	public class AllColorPanelView : BFrameLayout
	{
		/// <summary>
		/// Set while either sync method runs, so a Position notification raised while panels are
		/// being moved does not feed back into a recomputed fill.
		/// </summary>
		bool inChange;

		public AllColorPanelView (Context context, IAttributeSet attrs = null) : base (context, attrs) { InternalInit(); }

		public AllColorPanelView(IntPtr jr, JniHandleOwnership tr) : base(jr, tr) { InternalInit(); }

		ActiveColorRectView colorsPanel1;
		ActiveColorRectView colorsPanel2;

		Belrelio.Drawing.FillPattern fill = Belrelio.Drawing.FillPattern.Black;

		/// <summary>
		/// The first Position notification from either panel is skipped without touching the fill;
		/// it only clears this flag.
		/// </summary>
		bool firstExecute = true;

		/// <summary>
		/// While a finger is down in this panel, the nearest BScrollView ancestor stops scrolling
		/// so drags move the color markers; returning false leaves the events to the child panels.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			var view = FindBScrollView(Parent);
			if (view != null)
			{
				switch (ev.Action)
				{
					case MotionEventActions.Down: view.ScrollEnabled = false; return false;
					case MotionEventActions.Up: view.ScrollEnabled = true; return false;
					// Cancel ends the gesture like Up and turns scrolling back on.
					case MotionEventActions.Cancel: view.ScrollEnabled = true; return false;
				}
			}

			return base.OnInterceptTouchEvent(ev);
		}

		/// <summary>
		/// Walks up the parent chain and returns the first BScrollView, or null when the root is
		/// reached without one.
		/// </summary>
		BScrollView FindBScrollView(IViewParent view)
		{
			if (view != null)
			{
				BScrollView scrollView = view as BScrollView;
				if (scrollView != null) return scrollView;
				return FindBScrollView(view.Parent);
			}
			return null;
		}

		public override ViewGroup.LayoutParams LayoutParameters
		{
			get
			{
				return base.LayoutParameters;
			}
			set
			{
				// Keeps the panels' proportions when the width changes: the square matches the
				// width and the hue strip is a fifth of it, e.g. width 500 gives 500×500 and
				// 500×100, the same 5:1 ratio as the default 240dp by 50dp.
				base.LayoutParameters = value;
				this.colorsPanel1.LayoutParameters = new LinearLayout.LayoutParams(value.Width, value.Width);
				this.colorsPanel2.LayoutParameters = new LinearLayout.LayoutParams(value.Width, value.Width / 5);
			}
		}
		
		void InternalInit()
		{
			// Builds the vertical stack: the 240dp square, a 10dp spacer TextView and the 240dp by
			// 50dp hue strip.
			LinearLayout container = new LinearLayout(this.Context);
			this.AddView(container);
			container.Orientation = Orientation.Vertical;
			this.colorsPanel1 = new ActiveColorRectView(this.Context, null);
			container.AddView(colorsPanel1, new ViewGroup.LayoutParams(Belrelio.AndroidConvert.Dp(240), Belrelio.AndroidConvert.Dp(240)));
			container.AddView(new TextView (Context), new ViewGroup.LayoutParams(Belrelio.AndroidConvert.Dp(240), Belrelio.AndroidConvert.Dp(10)));
			// Vertical overlay from transparent at the top to black at the bottom, combined with
			// the white-to-hue Fill, so the color darkens down the square and saturation rises
			// across it.
			var horizontalFill = new MultiStepLinearFill();
			horizontalFill.StartPoint = new Vector2D(0.5, 0);
			horizontalFill.EndPoint = new Vector2D(0.5, 1);
			horizontalFill.Stops.Add(new GradientFillStop(Color.Transparent, 0));
			horizontalFill.Stops.Add(new GradientFillStop(Color.Black, 1));
			// Red is the starting hue, matching the 0 stop of the hue strip.
			colorsPanel1.Fill = new LinearFill(Color.White, Color.Red, 0);
			colorsPanel1.Fill2 = horizontalFill;
			colorsPanel1.Active = true;
			colorsPanel1.PropertyChanged += (s2, a3) =>
				{
					if (a3.PropertyName == "Position")
						SetFillByPosition();
					else if (a3.PropertyName == "BeginChange")
						this.RaisePropertyChanged("BeginChange");
					else if (a3.PropertyName == "EndChange")
						this.RaisePropertyChanged("EndChange");
				};

			colorsPanel2 = new ActiveColorRectView(this.Context, null);
			container.AddView(colorsPanel2, new ViewGroup.LayoutParams(Belrelio.AndroidConvert.Dp(240), Belrelio.AndroidConvert.Dp(50)));

			colorsPanel2.OnlyHorizontal = true;
			colorsPanel2.Active = true;
			colorsPanel2.PropertyChanged += (s2, a2) =>
				{
					if (a2.PropertyName == "Position")
						SetFillByPosition();
					else if (a2.PropertyName == "BeginChange")
						this.RaisePropertyChanged("BeginChange");
					else if (a2.PropertyName == "EndChange")
						this.RaisePropertyChanged("EndChange");
				};
			// Stops sit at multiples of 60 degrees divided by 360: red 0, yellow 0.17, green 0.33,
			// cyan 0.5, blue 0.66, magenta 0.83 and red again at 1, so X / Width × 360 in
			// SetFillByPosition reads back the hue under the finger.
			var multiGradient = new MultiStepLinearFill();
			multiGradient.EndPoint = new Vector2D(1, 0);
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 0), 0));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 255, 0), 0.17));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 0, 255, 0), 0.33));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 0, 255, 255), 0.5));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 0, 0, 255), 0.66));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 255), 0.83));
			multiGradient.Stops.Add(new GradientFillStop(Color.FromArgb(255, 255, 0, 0), 1));
			colorsPanel2.Fill = multiGradient;
		}

		public Belrelio.Drawing.FillPattern Fill
		{
			get { return fill; }
			set
			{
				// Only a changed value repositions the panels and raises "Fill".
				if (fill != value)
				{
					fill = value;
					SetupPanelsByFill();
					RaisePropertyChanged("Fill");
				}
			}
		}

		/// <summary>
		/// Maps marker positions to HSV: hue = strip X / strip width × 360, saturation = square X /
		/// width, value = 1 − square Y / height. For example, with a 500 px strip and a 500×500
		/// square, strip X 250, square X 500 and Y 0 give hue 180, saturation 1, value 1, full
		/// cyan. The square's base fill is rebuilt to the new pure hue, and the fill field is set
		/// directly so SetupPanelsByFill does not run.
		/// </summary>
		void SetFillByPosition()
		{
			if (!inChange && !firstExecute)
			{
				inChange = true;

				var color = new Belrelio.Drawing.HSVColor(colorsPanel2.Position.X / colorsPanel2.Width * 360.0, 1,1,1).ToArgb().ToColor();
				this.colorsPanel1.Fill = new LinearFill(Color.White, color, 0);
				this.fill = new SolidFill(new HSVColor(colorsPanel2.Position.X / colorsPanel2.Width * 360.0, (colorsPanel1.Position.X / colorsPanel1.Width), 1 - (colorsPanel1.Position.Y / colorsPanel1.Height), 1).ToArgb().ToColor());
				this.RaisePropertyChanged("Fill");
				inChange = false;
			}
			firstExecute = false;
		}

		/// <summary>
		/// Inverse of SetFillByPosition for solid fills: hue 90 on a 500 px strip puts its marker
		/// at X 125, vertically centered, and saturation and value place the square's marker at S ×
		/// width, (1 − V) × height. Non-solid fills, or a square not yet laid out (Width 0), leave
		/// the panels unchanged.
		/// </summary>
		void SetupPanelsByFill()
		{
			if (!inChange)
			{
				inChange = true;
				var solidFill = this.fill as SolidFill;
				if (solidFill != null && colorsPanel1.Width != 0)
				{
					var c = Belrelio.Drawing.HSVColor.FromRgbColor(Belrelio.Drawing.RGBColor.FromColor(solidFill.Color));
					colorsPanel2.Position = new Vector2D(c.Hue / 360.0 * colorsPanel2.Width, colorsPanel2.Height / 2);
					colorsPanel1.Fill = new LinearFill(Color.White, new HSVColor(colorsPanel2.Position.X / colorsPanel2.Width * 360.0, 1, 1, 1).ToArgb().ToColor(), 0);
					colorsPanel1.Position = new Vector2D(c.Saturation * colorsPanel1.Width, (1-c.Value) * colorsPanel1.Height);
				}
				inChange = false;
			}
		}
	}
}
