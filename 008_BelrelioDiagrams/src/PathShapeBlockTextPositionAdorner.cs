/*
 * Diamond handle for dragging a path shape block's text, shown only when that text is non-empty
 * and placed outside. Its point is the default anchor plus TextDisplacement, rotated with the
 * block. Setting the point reverses that mapping and stores a new displacement.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	public class PathShapeBlockTextPositionAdorner : PointAdorner
	{
		readonly PathShapeBlock element;

		public PathShapeBlockTextPositionAdorner(IContainer container, PathShapeBlock element) :
			base(container, element, false, PointAdornerStyle.Diamond)
		{
			this.element = element;
		}

		protected override bool IsVisible { get { return !string.IsNullOrEmpty(element.Text) && element.TextPlacement == TextPlacement.Outside; } }

		Vector2D GetD(PathShapeBlock element)
		{
			// Default anchor in unrotated local space, at the horizontal centre and 5 units below
			// the bottom; for example, size (80,40) gives (40,45).
			return new Vector2D((element.GetLogicalBounds().Size.X) / 2, element.GetLogicalBounds().Size.Y + 5);
		}

		public override Vector2D Point
		{
			get
			{
				return element.GetLogicalBounds().Location + (GetD(element) + element.TextDisplacement).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));
			}
			set
			{
				element.TextDisplacement = (value - (element.GetLogicalBounds().Location)).Rotate(GeometryUtilities.ConvertToRadians(-element.Rotation)) - GetD(element);
			}
		}
	}
}
