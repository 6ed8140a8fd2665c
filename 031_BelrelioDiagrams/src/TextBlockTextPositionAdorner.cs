/*
 * A round point handle that moves a text block's label by editing TextDisplacement. It is visible
 * only for non-empty text placed in the middle.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public class TextBlockTextPositionAdorner : PointAdorner
{
    private TextBlockBase element;

    public TextBlockTextPositionAdorner(IContainer container, TextBlockBase element):base(container, element, false, PointAdornerStyle.Circle)
    {
        this.element = element;
    }

    protected override bool IsVisible => !String.IsNullOrEmpty(element.Text) && element.TextPlacement == TextPlacement.Middle;

    private Vector2D GetD(TextBlockBase element)
    {
        // The default anchor is centred horizontally, 5 units below the bottom edge, in local
        // coordinates.
        return new Vector2D(element.Size.X / 2, element.Size.Y + 5);
    }

    public override Vector2D Point
    {
        get => element.Location + (GetD(element) + element.TextDisplacement).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));
        // This reverses the getter. With rotation 0, Location (0,0) and size 100x40, the value
        // (60,50) gives a displacement of (10,5).
        set => element.TextDisplacement = (value - element.Location).Rotate(GeometryUtilities.ConvertToRadians(-element.Rotation)) - GetD(element);
    }
}
