/*
 * Draws a single mockup control whose style is chosen by Kind. It delegates drawing and text
 * layout to a MockupItemPresenter built fresh from the current Kind, Size and Text on every use.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Item")]
    public class MockupItem : MockupBase
    {
        [AutomatedProperty(DefaultValue = MockupItemKind.Button, IsNotNull = true)]
        [UpdatesVisuals]
        public MockupItemKind Kind
        {
            get { return (MockupItemKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        /// <summary>
        /// Turns the presenter's text rectangle into distances from each edge. For example, a
        /// rectangle from x 5 to 95 in a width of 100 gives left and right margins of 5.
        /// </summary>
        public override Margins DefaultTextMargins
        {
            get
            {
                var rect = CreatePresenter().GetTextRectangle();
                return new Margins(rect.Left, Size.X - rect.Right, rect.Top, Size.Y - rect.Bottom);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            CreatePresenter().Draw(context);
        }

        private MockupItemPresenter CreatePresenter()
        {
            return new MockupItemPresenter(Kind, Vector2D.Empty, Size, Text, true, this);
        }

        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();
    }
}
