/*
 * Registers the text toolbox category with priority 2000. Unlike the other builders shown, it also
 * overrides GetGroupName and GetGroupCaption to place the category in a "Text" group.
 * CreateElements adds text blocks, callouts and bracket text prototypes.
 */
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class TextToolboxBuilder : ToolboxBuilderBase
    {
        #region Properties

        protected override string GetGroupCaption()
        {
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

        public override int Priority => 2000;

        protected override string GetLocalizeSectionName()
        {
            return "Belrelio.Diagrams";
        }

        #endregion

        #region Methods

        protected override void CreateElements()
        {
            // 48x32 is used for the text, label and note blocks, and 48x24 for every bracket
            // entry. Cloud and the three callouts set no Size and keep their types' defaults.
            Vector2D defaultRemarkSize = new Vector2D(48, 32);
            Vector2D defaultHorizontalSize = new Vector2D(48, 24);

            // Text uses the remark style, while Label keeps the default style but sets a
            // transparent stroke. Each one shows its own localized caption as its initial text.
            AddItem(Localize("Text"), new TextLabelBlock { Size = defaultRemarkSize, StyleName = DrawingStyleManager.RemarkStyleName, Text = Localize("Text") });
            AddItem(Localize("Label"), new TextLabelBlock { Size = defaultRemarkSize, Stroke = new SolidFill(Color.Transparent), Text = Localize("Label") });
            // The note is a DocumentShape in the remark style, the same type the blocks category
            // uses for its "Document" entry.
            AddItem(Localize("Note"), new DocumentShape() { Size = defaultRemarkSize, StyleName = DrawingStyleManager.RemarkStyleName });
            // CloudCallout backs two entries: Cloud, with IsCallout = false and explicit colors,
            // and Cloud callout, with IsCallout = true and default colors.
            AddItem(Localize("Cloud"), new CloudCallout() { IsCallout = false, Stroke = new SolidFill(Color.FromArgb(255, 34, 201, 255)), Fill = new LinearFill(Color.White, Color.FromArgb(255, 34, 201, 255), 110) });
            AddItem(Localize("RectangleCallout", "Rectangle callout"), new RectangleCallout());
            AddItem(Localize("CloudCallout", "Cloud callout"), new CloudCallout() { IsCallout = true });
            AddItem(Localize("EllipseCallout", "Ellipse callout"), new EllipseCallout());

            // Nine BracketText entries cover the three BracketType values in three layouts: no
            // flag, DoubleSided = true, or IsCallout = true. All of them share the 48x24 size and
            // a bracket width of 10.
            AddItem(Localize("SquareLeftTextBracket", "Square left text bracket"), new BracketText() { BracketType = BracketType.Square, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundLeftTextBracket", "Round left text bracket"), new BracketText() { BracketType = BracketType.Round, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureLeftTextBracket", "Figure left text bracket"), new BracketText() { BracketType = BracketType.Figured, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("SquareDoubleTextBracket", "Square double text bracket"), new BracketText() { BracketType = BracketType.Square, DoubleSided = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundDoubleTextBracket", "Round double text bracket"), new BracketText() { BracketType = BracketType.Round, DoubleSided = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureDoubleTextBracket", "Figure double text bracket"), new BracketText() { BracketType = BracketType.Figured, DoubleSided = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("SquareCalloutTextBracket", "Square callout text bracket"), new BracketText() { BracketType = BracketType.Square, IsCallout = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("RoundCalloutTextBracket", "Round callout text bracket"), new BracketText() { BracketType = BracketType.Round, IsCallout = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
            AddItem(Localize("FigureCalloutTextBracket", "Figure callout text bracket"), new BracketText() { BracketType = BracketType.Figured, IsCallout = true, Size = defaultHorizontalSize, AbsoluteBracketWidth = 10 });
        }

        #endregion
    }
}
