/*
 * Round handle at the bounding box's bottom-left, offset 40 scaled pixels outward. Dragging it
 * starts a MoveSelectionOperation with SelectAction.AlreadySelected and its boolean set to false.
 */
namespace Belrelio.Drawing
{
	public class MoveAdorner : OutsideAdorner
	{
		public MoveAdorner(IContainer container, IDrawingElement element, bool atBoundingBox = true, IMoveBehaviour moveBehaviour = null) : base(container, element, new Vector2D(-1, 1), atBoundingBox, moveBehaviour)
		{
			
		}

		protected override OperationHandle CreateOperation()
		{
			return new MoveSelectionOperation(Container, false, SelectAction.AlreadySelected);
		}

		protected override Color GetColor()
		{
			return Color.FromArgb(255, 222, 153, 0);
		}

		protected override void DrawIcon(IDrawingContext context, Vector2D center, double r)
		{
			AdornerPainter.DrawMoveIcon(context, center, r / 2, r / 5, 45, Pen.White);
		}
	}
}
