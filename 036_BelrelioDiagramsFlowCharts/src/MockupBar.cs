using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Diagrams.Mockup;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a command or list.
    /// </summary>
    [StoredClass("Mockup.Bar")]
    public class MockupBar : MockupGroupBase
    {
        /// <summary>
        /// Automated property definition for <see cref="Kind"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets type of the bar displayed by this object.
        /// </summary>
        [AutomatedProperty(DefaultValue = MockupBarKind.ButtonBar, IsNotNull = true), UpdatesVisuals]
        public MockupBarKind Kind
        {
            get => (MockupBarKind)GetValue(KindPropertyKey);
            set => SetValue(KindPropertyKey, value);
        }

        /// <summary>
        /// Gets the delimiters.
        /// </summary>
        /// <returns>An array of chars defining delimiters.</returns>
        protected override char[] GetDelimiters()
        {
            // Bar items are separated by commas, unlike MockupList, which splits by lines.
            return new[] { ',' };
        }

        /// <summary>
        /// Gets a value indicating whether show element backgrounds.
        /// </summary>
        /// <value>
        /// <c>true</c> if show element backgrounds; otherwise, <c>false</c>.
        /// </value>
        protected override bool ShowGroupBackground => Kind != MockupBarKind.LinkBar;

        /// <summary>
        /// Draws the element.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="number">The number.</param>
        /// <param name="text">The text.</param>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        protected override void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size)
        {
            var textForeFill = TextFill;

            if (Kind == MockupBarKind.LinkBar)
            {
                MockupItemPresenter.DrawLink(context, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, text, this.GetFont(), false);
            }
            else
            {
                context.DrawText(text, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, this.GetFont(), textForeFill, TextBackground);
            }

            // Separators go before every item except the first. Menu bars never get separators.
            if (number != 0 && Kind != MockupBarKind.MenuBar)
            {
                // The separator runs across the full size on the perpendicular axis, at the item's
                // leading edge.
                this.DrawLine(context, location, location + new Vector2D(Orientation, 0, size[Vector2D.PerpendicularDirection(Orientation)]));
            }
        }
    }
}
