/*
 * Provides a draggable handle for anchored text on a path shape block, shown only when the block
 * has non-empty text. Its position is the bounds location plus a default offset and
 * TextDisplacement, rotated by the block's rotation. Setting the position stores the inverse into
 * TextDisplacement.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class PathShapeBlockTextPositionAdorner : PointAdorner
{
    private PathShapeBlock element;

    public PathShapeBlockTextPositionAdorner(IContainer container, PathShapeBlock element) : base(container, element, false, PointAdornerStyle.RoundedRectangle)
    {
        this.element = element;
    }
    protected override bool IsVisible => !string.IsNullOrEmpty(element.Text) && element.TextPlacement == TextPlacement.Anchored;

    private Vector2D GetD(PathShapeBlock element)
    {
        // The default offset centres the handle horizontally and puts it 5 units below the bounds.
        // For size (100, 40) this gives (50, 45).
        double deltaX1 = element.GetLogicalBounds().Size.X / 2;
        double deltaY1 = element.GetLogicalBounds().Size.Y + 5;

        return new Vector2D(deltaX1, deltaY1);
    }
    public override Vector2D Point
    {
        get
        {
            return element.GetLogicalBounds().Location + (GetD(element) + element.TextDisplacement).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));
        }
        set
        {
            // Reverses the getter by unrotating with -Rotation and then subtracting the default
            // offset.
            element.TextDisplacement = (value - element.GetLogicalBounds().Location).Rotate(GeometryUtilities.ConvertToRadians(-element.Rotation)) - GetD(element);
        }
    }
}
