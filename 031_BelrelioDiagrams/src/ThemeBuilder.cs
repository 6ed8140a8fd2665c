using System.Text;

using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Builds a document theme out of a few colours and a font; BuildDefaultTheme gives the
	/// standard settings.
	/// </summary>
	public sealed class ThemeBuilder
	{
#region Constants

		private const string DefaultThemeName = "Default";

		/// <summary>
		/// The 'Normal' style name
		/// </summary>
		public const string NormalStyleName = "Normal";

		/// <summary>
		/// The 'Connection' style name
		/// </summary>
		public const string ConnectionStyleName = "Connection";

		/// <summary>
		/// The 'Connection highlighted' style name
		/// </summary>
		public const string ConnectionHighlightedStyleName = "Connection Highlighted";

		/// <summary>
		/// The 'Connection alternate' style name
		/// </summary>
		public const string ConnectionAlternateStyleName = "Connection Alternate";

		/// <summary>
		/// The 'Node' style name
		/// </summary>
		public const string NodeStyleName = "Node";

		/// <summary>
		/// The 'Node highlighted' style name
		/// </summary>
		public const string NodeHighlightedStyleName = "Node Highlighted";

		/// <summary>
		/// The 'Level 1' style name
		/// </summary>
		public const string Level1StyleName = "Level 1";

		/// <summary>
		/// The 'Level 2' style name
		/// </summary>
		public const string Level2StyleName = "Level 2";

		/// <summary>
		/// The 'Level 3' style name
		/// </summary>
		public const string Level3StyleName = "Level 3";

		/// <summary>
		/// The 'Text' style name
		/// </summary>
		public const string TextStyleName = "Text";

		/// <summary>
		/// The 'Header' style name
		/// </summary>
		public const string HeaderStyleName = "Header";

		/// <summary>
		/// The 'Remark' style name
		/// </summary>
		public const string RemarkStyleName = "Remark";

		/// <summary>
		/// The 'Background' style name
		/// </summary>
		public const string BackgroundStyleName = "Background";

		public const string BackgroundElementsStyleName = "Background Elements";

		public const string ComplexNodeHeaderName = "Complex node header";

		public const string ComplexNodeBodyName = "Complex node body";

		public const string SolidShapeName = "Solid shape";

		/// <summary>
		/// The 'Indicator' style name
		/// </summary>
		public const string IndicatorName = "Indicator";

#endregion
#region Constructor

		public ThemeBuilder()
		{
			// Brightness of generated colours starts at full; the hue and saturation settings
			// start at 0.
			GeneratedValue = 1.0;
		}

#endregion
#region Properties

		/// <summary>
		/// Gets or sets the name of the theme.
		/// </summary>
		/// <value>The name of the theme.</value>
		public string ThemeName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the font family.
		/// </summary>
		/// <value>The font family.</value>
		public string FontFamily
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the main.
		/// </summary>
		/// <value>The color of the main.</value>
		public Color MainColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the stroke.
		/// </summary>
		/// <value>The color of the stroke.</value>
		public Color StrokeColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the fill.
		/// </summary>
		/// <value>The color of the fill.</value>
		public Color FillColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the text.
		/// </summary>
		/// <value>The color of the text.</value>
		public Color TextColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the background.
		/// </summary>
		/// <value>The color of the background.</value>
		public Color BackgroundColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color of the highlight.
		/// </summary>
		/// <value>The color of the highlight.</value>
		public Color HighlightColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the default end cap.
		/// </summary>
		/// <value>The default end cap.</value>
		public LineCap EndCap
		{
			get;
			set;
		}

		public bool GenerateGradientFills
		{
			get;
			set;
		}

		public bool GenerateStrokes
		{
			get;
			set;
		}

		public bool GenerateFills
		{
			get;
			set;
		}

		public double GeneratedHue
		{
			get;
			set;
		}

		public double HueStep
		{
			get;
			set;
		}

		public double GeneratedSaturation
		{
			get;
			set;
		}

		public double SaturationStep
		{
			get;
			set;
		}

		public double GeneratedValue
		{
			get;
			set;
		}

		public double ValueStep
		{
			get;
			set;
		}

		public bool IsSketch
		{
			get;
			set;
		}

#endregion
#region Methods

		/// <summary>
		/// Styles are added in a fixed order; the generated Node 1 to Node 8 styles are then
		/// inserted straight after the first style.
		/// </summary>
		public DocumentTheme Build()
		{
			DocumentTheme result = new DocumentTheme();
			result.Name = ThemeName;

			result.Styles.Add(new ElementStyle
			{
				Name = NodeStyleName,
				Stroke = new SolidFill(StrokeColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				Fill = GenerateGradient(FillColor),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = NormalStyleName,
				Stroke = new SolidFill(StrokeColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				Fill = new SolidFill(FillColor),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = NodeHighlightedStyleName,
				Stroke = new SolidFill(HighlightColor),
				StrokeWidth = 2.0,
				StrokePattern = LinePattern.Solid,
				Fill = GenerateGradient(FillColor),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				IsBold = true,
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			// Connection styles set IsConnectionStyle and take EndCap; their labels get a solid
			// background in BackgroundColor.
			result.Styles.Add(new ElementStyle
			{
				Name = ConnectionStyleName,
				Stroke = new SolidFill(MainColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				FontFamily = FontFamily,
				FontSize = GetFontSize(8),
				TextFill = new SolidFill(TextColor),
				TextBackground = new SolidFill(BackgroundColor),
				EndCap = EndCap,
				Fill = FillPattern.White,
				IsConnectionStyle = true,
			});

			result.Styles.Add(new ElementStyle
			{
				Name = ConnectionHighlightedStyleName,
				Stroke = new SolidFill(HighlightColor),
				StrokeWidth = 2.0,
				StrokePattern = LinePattern.Solid,
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				IsBold = true,
				TextFill = new SolidFill(TextColor),
				TextBackground = new SolidFill(BackgroundColor),
				Fill = FillPattern.White,
				EndCap = EndCap,
				IsConnectionStyle = true,
			});

			result.Styles.Add(new ElementStyle
			{
				Name = ConnectionAlternateStyleName,
				Stroke = new SolidFill(MainColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Dash,
				FontFamily = FontFamily,
				FontSize = GetFontSize(8),
				TextFill = new SolidFill(TextColor),
				TextBackground = new SolidFill(BackgroundColor),
				IsItalic = true,
				EndCap = EndCap,
				IsConnectionStyle = true,
				Fill = FillPattern.White,
			});

			result.Styles.Add(new ElementStyle
			{
				Name = TextStyleName,
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent,
				Fill = FillPattern.Transparent,
				Stroke = FillPattern.Transparent,
			});

			result.Styles.Add(new ElementStyle
			{
				Name = HeaderStyleName,
				FontFamily = FontFamily,
				FontSize = GetFontSize(20),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent,
				Fill = FillPattern.Transparent,
				Stroke = FillPattern.Transparent,
			});

			result.Styles.Add(new ElementStyle
			{
				Name = RemarkStyleName,
				Stroke = new SolidFill(StrokeColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				Fill = new SolidFill(Colors.Yellow),
				FontFamily = FontFamily,
				FontSize = GetFontSize(8),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = ComplexNodeHeaderName,
				Stroke = new SolidFill(StrokeColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				Fill = new SolidFill(Color.FromArgb(255, 120, 200, 240)),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = ComplexNodeBodyName,
				Stroke = new SolidFill(StrokeColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				Fill = new SolidFill(FillColor),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = SolidShapeName,
				Stroke = FillPattern.Black,
				StrokeWidth=1,
				StrokePattern=LinePattern.Solid,
				Fill = new SolidFill(Colors.LightGray),
				FontFamily = FontFamily,
				FontSize = GetFontSize(10),
				TextFill = new SolidFill(TextColor),
				TextBackground = FillPattern.Transparent
			});

			result.Styles.Add(new ElementStyle
			{
				Name = IndicatorName,
				Stroke = new SolidFill(MainColor),
				StrokeWidth = 1.0,
				StrokePattern = LinePattern.Solid,
				FontFamily = FontFamily,
				FontSize = GetFontSize(8),
				TextFill = new SolidFill(TextColor),
				TextBackground = new SolidFill(BackgroundColor),
				EndCap = EndCap,
				Fill = FillPattern.White,
				IsConnectionStyle = true,
			});

			// Insert at i + 1 keeps Node 1 to Node 8 in order after Node, ahead of the named
			// styles.
			for (int i = 0; i < 8; i++)
			{
				result.Styles.Insert(i + 1, new ElementStyle
				{
					Name = "Node " + (i + 1).ToString(),
					Stroke = GenerateStroke(i),
					StrokeWidth = 1.0,
					StrokePattern = LinePattern.Solid,
					Fill = GenerateFill(i),
					FontFamily = FontFamily,
					FontSize = GetFontSize(10),
					TextFill = new SolidFill(TextColor),
					TextBackground = FillPattern.Transparent
				});
			}

			// Applied last so every style, the generated ones included, gets the same sketch
			// setting.
			foreach (ElementStyle style in result.Styles)
				style.IsSketch = IsSketch;

			return result;
		}

		private Color GenerateColor(int i)
		{
			// Each index moves hue, saturation and value by one step; with the default settings,
			// hue 0 and step 20 give hues 0, 20 up to 140.
			HSVColor c = new HSVColor(GeneratedHue + (HueStep) * i, GeneratedSaturation + SaturationStep * i, GeneratedValue + ValueStep * i, 1.0);
			return c.ToArgb().ToColor();
		}

		private FillPattern GenerateStroke(int i)
		{
			if (GenerateStrokes)
				return new SolidFill(GenerateColor(i));
			else
				return new SolidFill(StrokeColor);
		}

		private FillPattern GenerateFill(int i)
		{
			if (GenerateFills)
				return GenerateGradient(GenerateColor(i));
			else
				return new SolidFill(FillColor);
		}

		/// <summary>
		/// With gradients on, pairs a pale version of the colour with the original colour at a 90
		/// angle.
		/// </summary>
		private FillPattern GenerateGradient(Color color)
		{
			if (GenerateGradientFills)
			{
				HSVColor hsvColor = HSVColor.FromRgbColor(RGBColor.FromColor(color));
				HSVColor hsvDarkColor = HSVColor.FromRgbColor(RGBColor.FromColor(color));

				// Saturated colours are washed out to saturation 0.1; near-grey colours are
				// brightened to full value instead.
				if (hsvColor.Saturation > 0.1)
				{
					hsvColor.Saturation = 0.1;
				}
				else
				{
					hsvColor.Value = 1;
				}

				RGBColor newColor = hsvColor.ToArgb();

				return new LinearFill(newColor.ToColor(), hsvDarkColor.ToArgb().ToColor(), 90);
			}
			else
				return new SolidFill(color);
		}

		private double GetFontSize(int size)
		{
			// Sizes are given in points and converted to the document's default unit.
			return MeasureUnit.Point.ConvertTo(MeasureUnit.DefaultUnit, size);
		}

		private static string Localize(string name)
		{
			// The name itself is the fallback when the Themes set has no entry for it.
			return LocalizationManager.GetString("Themes", name, name);
		}

		public static DocumentTheme BuildDefaultTheme()
		{
			ThemeBuilder result = new ThemeBuilder();
			result.ThemeName = Localize(DefaultThemeName);

			result.MainColor = Colors.Black;
			result.FillColor = Colors.White;
			result.FontFamily = "Arial";
			result.TextColor = Colors.Black;
			result.StrokeColor = Colors.Black;
			result.BackgroundColor = Colors.White;
			result.HighlightColor = Colors.Red;

			result.EndCap = LineCap.Arrow2;

			result.GeneratedSaturation = 0.6;
			result.GenerateFills = true;
			// Only the eight node fills take generated colours here, and they are solid because
			// gradients are off.
			result.GenerateGradientFills = false;
			result.GenerateStrokes = false;
			result.GeneratedHue = 0;
			result.HueStep = 20;

			result.IsSketch = false;

			return result.Build();
		}

		/// <summary>
		/// Adds the unknown styles.
		/// </summary>
		/// <param name="currentTheme">The current theme.</param>
		public static void AddUnknownStyles(DocumentTheme currentTheme, DocumentTheme fullTheme)
		{
			// Only styles whose names the current theme lacks are added, as clones; styles already
			// present are left as they are.
			foreach (ElementStyle elementStyle in fullTheme.Styles)
			{
				if (!currentTheme.ContainsStyle(elementStyle.Name))
					currentTheme.Styles.Add(elementStyle.Clone());
			}
		}

		/// <summary>
		/// Adds the unknown styles.
		/// </summary>
		/// <param name="currentTheme">The current theme.</param>
		public static void AddUnknownStyles(DocumentTheme currentTheme)
		{
			// Builds a fresh default theme on each call to supply the missing styles.
			AddUnknownStyles(currentTheme, BuildDefaultTheme());
		}
#endregion
	}
}
