/*
 * Round handle at the bounding box's bottom-right that starts a MoveSelectionOperation with its
 * boolean set to true when dragged. A click without dragging instead calls the clipboard service's
 * Duplicate with 20, if copying is possible.
 */
namespace Belrelio.Drawing
{
	public class MoveCloneAdorner : OutsideAdorner
	{
		public MoveCloneAdorner(IContainer container, IDrawingElement element, bool atBoundingBox = true, IMoveBehaviour moveBehaviour = null) : base(container, element, new Vector2D(1, 1), atBoundingBox, moveBehaviour)
		{
			
		}

		protected override OperationHandle CreateOperation()
		{
			return new MoveSelectionOperation(Container, true, SelectAction.AlreadySelected);
		}

		protected override Color GetColor()
		{
			return Color.FromArgb(255, 255, 59, 0);
		}

		protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
		{
			// The fourth argument is 2 for a mouse pointer and 4 otherwise.
			AdornerPainter.DrawCopyIcon(context, center, r / 2, PointerType == MousePointerType.Mouse ? 2 : 4, Pen.White);
		}
		
		protected override void OnClick(MouseData data)
		{
			ClipboardService clipboardService = this.Container.Resolve<ClipboardService>();
			if (clipboardService.CanCopy())
			{
				clipboardService.Duplicate(20);
			}
		}

	}
}
