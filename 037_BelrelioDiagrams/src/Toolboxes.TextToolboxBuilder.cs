/*
 * Fills the toolbox's Text group and category with preconfigured text shapes: plain text, a
 * transparent-stroke label, a note, a cloud, three callouts and nine text brackets. Captions are
 * localized from the Belrelio.Diagrams section. Each item is a configured prototype added through
 * AddItem in CreateElements.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>Создает toolbox для текста</summary>
	public class TextToolboxBuilder : ToolboxBuilderBase
	{
		/// <inheritdoc/>
		protected override string GetGroupCaption()
		{
			// Group and category captions share the localized key Text, while their names stay
			// unlocalized.
			return Localize("Text");
		}

		/// <inheritdoc/>
		protected override string GetGroupName()
		{
			return "Text";
		}

		/// <inheritdoc/>
		protected override string GetCategoryCaption()
		{
			return Localize("Text");
		}

		/// <inheritdoc/>
		protected override string GetCategoryName()
		{
			return "Text";
		}

		/// <inheritdoc/>
		public override int Priority
		{
			get
			{
				return 2000;
			}
		}

		/// <inheritdoc/>
		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams";
		}

		/// <inheritdoc/>
		protected override void CreateElements()
		{
			// Shared 48 by 32 size for the three plain text items; the callouts are given no size
			// here.
			Vector2D textSize = new Vector2D(48, 32);
			this.AddItem(this.Localize("Text"), new TextLabelBlock() { Size = textSize, StyleName = "Remark", Text = "Text" });
			// Label differs from Text by a transparent stroke instead of the Remark style, so no
			// outline is drawn.
			this.AddItem(this.Localize("Label"), new TextLabelBlock() { Size = textSize, Stroke = new SolidFill(System.Windows.Media.Colors.Transparent), Text = "Label" });
			this.AddItem(this.Localize("Note"), new DocumentShape(){ Size = textSize, StyleName = "Remark" });

			// Non-callout cloud whose linear fill runs from white to the same colour as its
			// stroke.
			this.AddItem(
				this.Localize("Cloud"),
				new CloudCallout()
				{
					IsCallout = false,
					Stroke = new SolidFill(System.Windows.Media.Color.FromArgb(0xFF, 0x22, 0xC9, 0xFF)),
					Fill = new LinearFill(System.Windows.Media.Colors.White, System.Windows.Media.Color.FromArgb(0xFF, 0x22, 0xC9, 0xFF), 110)
				});
			this.AddItem(this.Localize("RectangleCallout", "Rectangle callout"), new RectangleCallout());
			// The cloud callout reuses CloudCallout with IsCallout set, unlike the plain cloud
			// above.
			this.AddItem(this.Localize("CloudCallout", "Cloud callout"), new CloudCallout() { IsCallout = true });
			this.AddItem(this.Localize("EllipseCallout", "Ellipse callout"), new EllipseCallout());

			// Brackets use a flatter 48 by 24 size and a bracket width of 10. The nine items cover
			// square, round and figured shapes, each single-sided, DoubleSided and IsCallout.
			Vector2D bracketSize = new Vector2D(48, 24);


			this.AddItem(
				this.Localize("SquareLeftTextBracket", "Square left text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Square,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("RoundLeftTextBracket", "Round left text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Round,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("FigureLeftTextBracket", "Figure left text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Figured,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});

			this.AddItem(
				this.Localize("SquareDoubleTextBracket", "Square double text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Square,
					DoubleSided = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("RoundDoubleTextBracket", "Round double text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Round,
					DoubleSided = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("FigureDoubleTextBracket", "Figure double text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Figured,
					DoubleSided = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});




			// Callout variants set IsCallout and leave DoubleSided at its default.
			this.AddItem(
				this.Localize("SquareCalloutTextBracket", "Square callout text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Square,
					IsCallout = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("RoundCalloutTextBracket", "Round callout text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Round,
					IsCallout = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
			this.AddItem(
				this.Localize("FigureCalloutTextBracket", "Figure callout text bracket"),
				new BracketText()
				{
					BracketType = BracketType.Figured,
					IsCallout = true,
					Size = bracketSize,
					AbsoluteBracketWidth = 10
				});
		}




	}
}
