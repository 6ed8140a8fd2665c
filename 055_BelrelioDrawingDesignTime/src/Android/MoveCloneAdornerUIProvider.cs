/*
 * Gives the move-clone adorner its icon look through IconAdornerUIProvider overrides. The icon
 * text is the glyph "b", and separate colors are set for the normal background and the pressed
 * state.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.DesignTime;
using Android.Graphics;
namespace  Belrelio.Drawing.DesignTime
{

	[AdornerUIProvider(typeof(MoveCloneAdorner))]
	public class MoveCloneAdornerUIProvider : IconAdornerUIProvider<MoveCloneAdorner>
	{
		public override string IconText
		{
			get
			{
				return "b";
			}
		}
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
