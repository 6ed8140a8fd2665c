/*
 * A mockup control whose look depends on Kind, which defaults to Button. Drawing and text margins
 * both come from a fresh presenter built from Kind, Size and Text, so the margins match the text
 * rectangle the drawing uses.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	[StoredClass("Mockup.Item")]
	public class MockupItem : MockupBase
	{
		public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();
		[AutomatedProperty(DefaultValue = MockupItemKind.Button, IsNotNull = true)]
		[UpdatesVisuals]
		public MockupItemKind Kind
		{
			set { SetValue(KindPropertyKey, value); }
			get { return (MockupItemKind)GetValue(KindPropertyKey); }
		}
		
		public override Margins TextMargins
		{
			get
			{
				var rect = CreatePresenter().GetTextRectangle();
				// The rectangle is turned into distances from each edge; for example, Size.X 100
				// and a right edge at 90 give a right margin of 10.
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
	}
}
