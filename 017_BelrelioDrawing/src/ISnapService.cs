namespace Belrelio.Drawing
{
    /// <summary>
    /// This interface defines a service to allow another components to align their bounds based on information provided by 
    /// design host (grid spacing, object alignment points, etc.)
    /// </summary>
    public interface ISnapService
    {
        /// <summary>
        /// Gets or sets the spacing of dots on design surface
        /// </summary>
        double GridSpacing { get; set; }

        double Scale { get; set; }

        bool DynamicGrid { get; set; }
        
        /// <summary>
        /// Indicate whether the height and width of all resizable objects are snapped 
        /// to the nearest grid spacing when the user drags the resize handles.
        /// </summary>
        bool SnapToGrid { get; set; }

        double SnapAngle { get; set; }

        MeasureUnit DrawingMeasureUnit { get; set; }

        /// <summary>
        /// Snap size or position to the SnapLines
        /// </summary>
        Vector2D SnapPoint(Vector2D size);

        /// <summary>
        /// Applies the same grid rounding as SnapPoint, so a width of 23 with spacing 10 becomes
        /// 20; the size is returned unchanged when SnapToGrid is off or GridSpacing is not
        /// positive.
        /// </summary>
        Vector2D SnapSize(Vector2D size);
    }
}
