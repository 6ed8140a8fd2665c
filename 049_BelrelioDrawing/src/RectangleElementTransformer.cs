/*
 * Transformer for elements with location, size and rotation, reading and writing those three
 * properties directly on the element.
 */
namespace Belrelio.Drawing 
{
	public class RectangleElementTransformer<T> : Transformer<T> where T : class, IDrawingElement, IRectangleElement, ISupportRotation
	{
		public override LogicalBounds GetLogicalBounds()
		{
			return new LogicalBounds(Element.Location, Element.Size, Element.Rotation);
		}
	
		public override void Move(Vector2D delta)
		{
			// Only the location shifts; size and rotation stay as they were.
			Element.Location += delta;
		}
	
		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			// Bounds set here pass through GetPositiveLogicalBounds before being stored, whereas
			// ApplyAffineTransform below stores its result without that step.
			newLogicalBounds = newLogicalBounds.GetPositiveLogicalBounds();
			Element.Location = newLogicalBounds.Location;
			Element.Size = newLogicalBounds.Size;
			Element.Rotation = newLogicalBounds.Rotation;
		}
	
		public override void ApplyAffineTransform(AffineTransform transform)
		{		
			LogicalBounds newBounds = GetLogicalBounds().ApplyAffineTransform(transform);
			Element.Location = newBounds.Location;
			Element.Size = newBounds.Size;
			Element.Rotation = newBounds.Rotation;
		}
	}
}
