/*
 * Keeps a shape's outline as a collection of figures and builds its drawing geometry on demand.
 * The geometry is built in the shape's internal coordinates and cached in a field. Any change to
 * the figures or to IsClosed clears that cache and asks for a repaint through
 * InvalidateWithGeometry. CreateGeometry takes the cached geometry and maps it to external
 * coordinates with Transform when that transform is not the identity. Transform is not part of the
 * cached geometry, so changing it leaves the cache in place.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[StoredClass("Diagrams.PathShape")]
public abstract class PathShape : VisualElement, ISupportFill, IPathShape
{
    /// <summary>
    /// Property keys for the automated properties below; IsClosedPropertyKey registers
    /// IsClosedChanged as its callback, and TransformPropertyKey is given an identity transform.
    /// </summary>
    public static readonly AutomatedPropertyKey FillPropertyKey = new();
    public static readonly AutomatedPropertyKey IsClosedPropertyKey = new(IsClosedChanged);
    public static readonly AutomatedPropertyKey TransformPropertyKey = new(AffineTransform.CreateIdentity());

    private readonly PathShapeFigureCollection figures;

    /// <summary>
    /// Cached geometry in internal coordinates; null means it must be rebuilt on the next
    /// CreateGeometryCore call.
    /// </summary>
    private Drawing.DrawingGeometry? geometry;

    public PathShape()
    {
        figures = new PathShapeFigureCollection(this);
        // Subscribed here so that every edit to the collection clears the cached geometry.
        figures.CollectionChanged += Figures_CollectionChanged;
    }

    /// <summary>
    /// Figure edits trigger a repaint and cache reset through InvalidateWithGeometry.
    /// </summary>
    private void Figures_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        InvalidateWithGeometry();
    }

    [StoredProperty]
    public PathShapeFigureCollection Figures => figures;

    IList<IPathShapeFigure> IPathShape.Figures => figures;

    [AutomatedProperty]
    [UpdatesVisuals]
    [Styled(typeof(ISupportFill))]
    public FillPattern Fill { get => (FillPattern)GetValue(FillPropertyKey); set => SetValue(FillPropertyKey, value); }

    [AutomatedProperty(DefaultValue = false, IsNotNull = true)]
    [UpdatesVisuals(true)]
    public bool IsClosed { get => (bool)GetValue(IsClosedPropertyKey); set => SetValue(IsClosedPropertyKey, value); }

    /// <summary>
    /// Clears the cached geometry, because opening or closing the path changes its outline.
    /// </summary>
    private static void IsClosedChanged(object sender, string? propertyName, object? oldValue)
    {
        ((PathShape)sender).InvalidateWithGeometry();
    }

    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals(true)]
    [UpdatesLayout]
    public AffineTransform Transform { get => (AffineTransform)GetValue(TransformPropertyKey); set => SetValue(TransformPropertyKey, value); }

    public IPathShapeFigure CreateFigure() => new PathShapeFigure();

    public IPathShapePoint CreatePoint() => new PathShapePoint();

    public Vector2D ToExternalPoint(Vector2D point)
    {
        return Transform.Apply(point);
    }

    /// <summary>
    /// Maps a point back through the inverse of Transform, undoing ToExternalPoint.
    /// </summary>
    public Vector2D ToInternalPoint(Vector2D point)
    {
        var matrix = Transform;
        matrix = matrix.Inverse();
        return matrix.Apply(point);
    }

    internal void InvalidateWithGeometry()
    {
        geometry = null;
        Invalidate(InvalidateMode.RequestParent | InvalidateMode.ResetCache);
    }

    /// <summary>
    /// Rebuilds the geometry only when the cache is empty. One figure with at least two points uses
    /// the point-list overload, and two or more figures use the figure-list overload. With no
    /// figures, or one figure holding 0 or 1 points, the cache stays null and null is returned.
    /// </summary>
    protected DrawingGeometry? CreateGeometryCore()
    {
        if (geometry is null)
        {
            if (Figures.Count == 1 && Figures[0].Points.Count > 1)
            {
                geometry = PathShapeUtilities.CreateGeometry(Figures[0].Points, IsClosed);
            }
            else if (Figures.Count > 1)
            {
                geometry = PathShapeUtilities.CreateGeometry(Figures, IsClosed);
            }
        }
        return geometry;
    }

    /// <summary>
    ///  Geometrz build in external coordinates
    /// </summary>
    public DrawingGeometry? CreateGeometry()
    {
        var geometry = CreateGeometryCore();

        if (geometry is not null)
        {
            // An identity transform is skipped, so the cached instance is returned without
            // building a copy.
            if (!Transform.IsIdentity())
            {
                geometry = TransformGeometryBuider.Transform(Transform, geometry);
            }
        }

        return geometry;
    }

    public void ResetTransform()
    {
        Transform = AffineTransform.CreateIdentity();
    }
}
