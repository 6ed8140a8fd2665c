using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;
using Belrelio.Drawing.DesignTime.Android;
using Belrelio.Drawing.Design;
using Android.Graphics;
using Belrelio.Drawing.Design.Android;
namespace  Belrelio.Drawing.DesignTime.Android
{

	[AdornerUIProvider(typeof(MoveCloneAdorner))]
	public class MoveCloneAdornerUIProvider : IconAdornerUIProvider<MoveCloneAdorner>
	{
		public override string IconText
		{
			get
			{
				// Glyph drawn on the icon button.
				return "b";
			}
		}
		/// <summary>
		/// Colour shown while pressed, a darker shade of the background.
		/// </summary>
		public override global::Android.Graphics.Color PressedColor
		{
			get
			{
				return global::Android.Graphics.Color.ParseColor("#FFcc1a00");

			}
		}
		public override global::Android.Graphics.Color BackgroundColor
		{
			get
			{
				return global::Android.Graphics.Color.ParseColor("#FFFF3B00");

			}
		}

	}



}
