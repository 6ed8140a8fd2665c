/*
 * Supplies the "Text" toolbox, which unlike the shape builders also overrides the group key and
 * caption, so its items sit in a "Text" group as well as a "Text" category. Its priority is 2000.
 * CreateElements adds plain text and label blocks, a note, cloud and shape callouts, and nine
 * bracket text shapes. The brackets combine three bracket types with three forms: left-only,
 * double-sided and callout.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides building text toolbox
	/// </summary>
	public class TextToolboxBuilder : ToolboxBuilderBase
	{
		protected override string GetGroupCaption()
		{
			// LocalizeGroup takes the group key together with a caption, as Localize does for
			// categories.
			return LocalizeGroup("Text", "Text");
		}
		protected override string GetGroupName()
		{
			return "Text";
		}
		protected override string GetCategoryCaption()
		{
			return Localize("Text");
		}
		protected override string GetCategoryName()
		{
			return "Text";
		}

		public override int Priority
		{
			get { return 2000; }
		}
		/// <summary>
		/// Gets the section name for the localized elements
		/// </summary>
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams";
		}

		/// <summary>
		/// Creates the elements
		/// </summary>
		protected override void CreateElements()
		{
			// The text, label and note prototypes share a 48 by 32 size. The callout entries that
			// follow set no Size and keep their own defaults.
			var size = new Vector2D(48, 32);
			// The plain text item takes its look from the "Remark" style name, and its initial
			// text is the same localized string as its caption.
			AddItem(Localize("Text"), new TextLabelBlock {Size = size, StyleName = "Remark", Text=Localize("Text")} );
			// The label sets no style but gives itself a transparent stroke, and its initial text
			// is its localized caption.
			AddItem(Localize("Label"), new TextLabelBlock {Size = size, Stroke = new SolidFill(Color.Transparent), Text = Localize("Label") });
			AddItem(Localize("Note"), new AdvancedShapes.DocumentShape { Size = size, StyleName = "Remark"});
			// The cloud and the cloud callout are the same type, told apart by IsCallout. Only the
			// plain cloud gets explicit colours, an outline and gradient in light blue.
			AddItem(Localize("Cloud"), new AdvancedShapes.CloudCallout { IsCallout = false, Stroke = new SolidFill(Color.FromArgb(255, 34, 201, 255)), Fill = new LinearFill(Color.White, Color.FromArgb(255, 34, 201, 255), 110) });
			AddItem(Localize("RectangleCallout","Rectangle callout"), new AdvancedShapes.RectangleCallout());
			AddItem(Localize("CloudCallout", "Cloud callout"), new AdvancedShapes.CloudCallout { IsCallout = true });
			AddItem(Localize("EllipseCallout", "Ellipse callout"), new AdvancedShapes.EllipseCallout());

			// Bracket prototypes are 48 by 24, and each one fixes the bracket width at 10 units.
			var bracketSize = new Vector2D(48, 24);
			// Each BracketType appears three times: first with neither DoubleSided nor IsCallout
			// set here (the left-bracket entries), then with DoubleSided, then with IsCallout.
			AddItem(Localize("SquareLeftTextBracket", "Square left text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Square, AbsoluteBracketWidth = 10 });
			AddItem(Localize("RoundLeftTextBracket", "Round left text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Round, AbsoluteBracketWidth = 10 });
			AddItem(Localize("FigureLeftTextBracket", "Figure left text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Figure, AbsoluteBracketWidth = 10 });


			// DoubleSided marks these as the two-sided variants of the same three bracket types.
			AddItem(Localize("SquareDoubleTextBracket", "Square double text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Square, DoubleSided = true, AbsoluteBracketWidth = 10 });
			AddItem(Localize("RoundDoubleTextBracket", "Round double text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Round, DoubleSided = true, AbsoluteBracketWidth = 10 });
			AddItem(Localize("FigureDoubleTextBracket", "Figure double text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Figure, DoubleSided = true, AbsoluteBracketWidth = 10 });

			// IsCallout marks these as the callout variants, kept separate from the double-sided
			// entries above.
			AddItem(Localize("SquareCalloutTextBracket", "Square callout text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Square, IsCallout = true, AbsoluteBracketWidth = 10 });
			AddItem(Localize("RoundCalloutTextBracket", "Round callout text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Round, IsCallout = true, AbsoluteBracketWidth = 10 });
			AddItem(Localize("FigureCalloutTextBracket", "Figure callout text bracket"), new AdvancedShapes.BracketText { Size = bracketSize, BracketType = AdvancedShapes.BracketType.Figure, IsCallout = true, AbsoluteBracketWidth = 10 });
		}
	}
}
