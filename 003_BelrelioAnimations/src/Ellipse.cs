/*
 * Ellipse shape that reuses its base's location, size, fill and pen. Drawing renders an ellipse in
 * that box, and its path geometry is the same box converted by ConvertEllipseToPath.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using CG = System.ComponentModel;

namespace Belrelio.Animations
{
	[StoredClass("Animations.Ellipse")]
	public class Ellipse : RectangleBase
	{
		protected override void Draw(IDrawingContext context)
		{
			context.DrawEllipse(this.Location, this.Size, this.Fill, this.GetPen());
		}

		public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
		{
			return visitor.Visit(this, arg);
		}

		protected override DrawingGeometry CreatePathGeometry()
		{
			return DrawingPathUtilities.ConvertEllipseToPath(this.Location, this.Size);
		}
	}
}
