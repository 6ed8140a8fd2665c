/*
 * Shows a connection route type as one character in an icon font, black on white and centred;
 * setting Value swaps the character.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Widget
{
	public class RouteView : TextView, Belrelio.Core.IItemView<Belrelio.Drawing.Connections.ConnectionRouteType>
	{
		public RouteView(Context context, IAttributeSet attrs = null)
			: base(context, attrs)
		{
			Init();
		}

		public RouteView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			Init();
		}

		private void Init()
		{
			this.SetBackgroundColor(Color.White);
			this.Gravity = GravityFlags.Center;
			this.Typeface = Belrelio.Core.CustomFonts.GetFont("grapholiteicons");
			this.TextSize = Belrelio.AndroidConvert.Dp(30);
			SetTextColor(Color.Black);
			// Before any Value is assigned, SetText runs with the enum's default value.
			SetText();
		}

		Belrelio.Drawing.Connections.ConnectionRouteType val;
		public Belrelio.Drawing.Connections.ConnectionRouteType Value
		{
			get
			{
				return val;
			}
			set
			{
				// The text is rebuilt only on a real change.
				if (val != value)
				{
					val = value;
					SetText();
				}
			}
		}

		private void SetText()
		{
			switch (Value)
			{
				case Belrelio.Drawing.Connections.ConnectionRouteType.Orthogonal:
					this.Text = "M";
					break;
				case Belrelio.Drawing.Connections.ConnectionRouteType.Straight:
					this.Text = "N";
					break;
				case Belrelio.Drawing.Connections.ConnectionRouteType.RoundedStepped:
					this.Text = "O";
					break;
				case Belrelio.Drawing.Connections.ConnectionRouteType.Curved:
					this.Text = "P";
					break;
				// A route type without a mapping leaves the previous character in place.
				default:
					break;
			}
		}
	}
}
