/*
 * Stateful dispatch interface keyed on drawing elements for geometric changes: move by a delta,
 * rotate about a pivot, affine transform, flip, and reading or replacing logical bounds.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(IDrawingElement), IsStateful = true)]                       
	public interface ITransformer
	{
		void Move(Vector2D delta);
		void Rotate(Vector2D pivot, double angle);
		void ApplyAffineTransform(AffineTransform transform);
		LogicalBounds GetLogicalBounds();
		void SetLogicalBounds(LogicalBounds newLogicalBounds);
		void Flip(Direction direction);
	}
}
