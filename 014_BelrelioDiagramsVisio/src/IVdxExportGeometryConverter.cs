namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A VDX export converter.
    /// </summary>
    public interface IVdxExportGeometryConverter
    {
        /// <summary>
        /// Converts X-coordinate to a local Visio coordinate system.
        /// </summary>
        /// <param name="x">An X-coordinate value.</param>
        /// <returns>A converted value.</returns>
        double ConvertX(double x);

        /// <summary>
        /// Converts Y-coordinate to a local Visio coordinate system.
        /// </summary>
        /// <param name="y">An Y-coordinate value.</param>
        /// <returns>A converted value.</returns>
        double ConvertY(double y);

        /// <summary>
        /// Converts a width to a local Visio coordinate system.
        /// </summary>
        /// <param name="width">A width.</param>
        /// <returns>A converted value.</returns>
        double ConvertWidth(double width);

        /// <summary>
        /// Converts a height to a local Visio coordinate system.
        /// </summary>
        /// <param name="height">A height.</param>
        /// <returns>A converted value.</returns>
        double ConvertHeight(double height);

        /// <summary>
        /// Gets a new vector from converting X and Y components.
        /// </summary>
        /// <param name="vector">An original vector.</param>
        /// <returns>A vector from converting X and Y components.</returns>
        Vector2D ConvertVector(Vector2D vector);

        /// <summary>
        /// Gets a new size from converting Width and Heigh components.
        /// </summary>
        /// <param name="size">An original size.</param>
        /// <returns>A size from converting Width and Heigh components.</returns>
        Vector2D ConvertSize(Vector2D size);
    }
}
