/*
 * Applies moves, rotations and affine transforms to a beziergon by multiplying them into its
 * Transform. Logical bounds are read and written through the element itself.
 */
using Belrelio.Drawing;

using Belrelio;

namespace Belrelio.Diagrams
{
  [Transformer(typeof(Beziergon))]
  public class BeziergonTransformer : Transformer<Beziergon>
  {
    public override void ApplyAffineTransform(AffineTransform transform)
    { Element.Transform = Element.Transform * transform; }

    public override LogicalBounds GetLogicalBounds()
    { return Element.GetLogicalBounds(); }

    public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
    { Element.SetLogicalBounds(newLogicalBounds); }

    public override void Move(Vector2D delta)
    {
      Element.Transform *= AffineTransform.CreateTranslateTransform(delta);
    }

    public override void Rotate(Vector2D pivot, double angle)
    { Element.Transform *= AffineTransform.CreateRotateTransform(pivot, angle); }
  }
}
