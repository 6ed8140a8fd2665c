/*
 * Restructures the drawing tree in four ways: wrapping shapes into a group, swapping them for one
 * new element, dissolving a group into its parent, or moving shapes to a layer. The operations
 * sort shapes by their global index so their relative order survives the move. Grouping and
 * replacing take the insertion point from the earliest shape.
 */
using System.Linq;
using System.Collections.Generic;

namespace Belrelio.Drawing;

public static class GroupUtilities {
    public static void Group(IRootDrawingElement root, IEnumerable<IDrawingElement> shapes, ICompositeDrawingElement group) {
        // An empty shapes sequence makes the [0] lookup throw. Shapes may come from different
        // parents, and each is removed from its own.
        var shapesWithParents = shapes.OrderBy(shape => DrawingTreeUtilities.GetGlobalIndex(root, shape)).ToList();
        var parent = shapesWithParents[0].Parent;
        var index = parent.Elements.IndexOf(shapesWithParents[0]);
        foreach (var item in shapesWithParents)
            item.Parent.Elements.Remove(item);

        parent.Elements.Insert(index, group);
        // Shapes are appended in sorted order, which keeps their stacking order inside the group.
        foreach (var item in shapesWithParents)
            group.Elements.Add(item);
    }

    public static void Replace(IRootDrawingElement root, IEnumerable<IDrawingElement> shapes, IDrawingElement newShape) {
        var shapesWithParents = shapes.OrderBy(shape => DrawingTreeUtilities.GetGlobalIndex(root, shape)).ToList();
        var parent = shapesWithParents[0].Parent;
        var index = parent.Elements.IndexOf(shapesWithParents[0]);
        foreach (var item in shapesWithParents)
            item.Parent.Elements.Remove(item);

        // The removed shapes are not reattached anywhere.
        parent.Elements.Insert(index, newShape);
    }

    public static void UnGroup(this ICompositeDrawingElement group) {
        // The children are copied first because the loop below changes group.Elements. They then
        // go back into the parent at the group's old index, in their original order.
        var shapesCopy = group.Elements.ToList();
        var parent = group.Parent;
        var index = parent.Elements.IndexOf(group);
        foreach (var item in shapesCopy)
            group.Elements.Remove(item);

        parent.Elements.Remove(group);
        foreach (var shape in shapesCopy)
            parent.Elements.Insert(index++, shape);
    }

    public static void MoveToLayer(IRootDrawingElement root, IEnumerable<IDrawingElement> shapes, ILayer layer) {
        // Shapes that are not directly in a layer, or are already in the target layer, stay where
        // they are. The rest are appended to the end of the layer.
        var shapesWithParents = shapes
            .Where(e => e.Parent is ILayer && e.Parent != layer)
            .OrderBy(e => DrawingTreeUtilities.GetGlobalIndex(root, e))
            .ToList();

        foreach (var shape in shapesWithParents)
            shape.Parent.Elements.Remove(shape);

        foreach (var shape in shapesWithParents)
            layer.Elements.Add(shape);
    }
}
