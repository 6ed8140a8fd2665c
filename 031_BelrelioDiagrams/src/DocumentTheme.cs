/*
 * A named theme whose fallback style is built on first request and reused afterwards by this theme
 * instance.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
	[StoredClass("Diagrams.Theme")]
	public class DocumentTheme : AutomatedTheme<ElementStyle>
	{
		public static readonly AutomatedPropertyKey NamePropertyKey = new AutomatedPropertyKey();

		[AutomatedProperty(DefaultValue = "", IsNotNull = true)]
		public string Name
		{
			get { return (string)GetValue(NamePropertyKey); }
			set { SetValue(NamePropertyKey, value); }
		}

		private ElementStyle defaultStyle;
		protected override AutomatedStyleBase GetDefaultStyle()
		{
			if (defaultStyle == null)
			{
				// The font size is 10 points converted into the default measure unit.
				defaultStyle = new ElementStyle()
				{
					Fill = FillPattern.White,
					FontFamily = "Arial",
					FontSize = MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, 10),
					Stroke = FillPattern.Black,
					StrokeWidth = 1,
					TextFill = FillPattern.Black
				};
			}
			return defaultStyle;
		}
	}
}
