using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A Visio converter.
    /// </summary>
    public interface IVisioConverter
    {
        /// <summary>
        /// Converts a location.
        /// </summary>
        /// <param name="location">An original location.</param>
        /// <param name="size">A size.</param>
        /// <returns>A converted location.</returns>
        Vector2D ConvertLocation(Vector2D location, Vector2D size);

        /// <summary>
        /// Converts a size.
        /// </summary>
        /// <param name="vector">An original vector.</param>
        /// <returns>A converted vector.</returns>
        Vector2D ConvertVector(Vector2D vector);

        /// <summary>
        /// Converts a scalar.
        /// </summary>
        /// <param name="scalar">An original scalar.</param>
        /// <returns>A converted scalar.</returns>
        double ConvertScalar(double scalar);

        /// <summary>
        /// Converts a stroke width.
        /// </summary>
        /// <param name="strokeWidth">An original stroke width.</param>
        /// <returns>A converted stroke width.</returns>
        double ConverStrokeWidth(double strokeWidth);

        /// <summary>
        /// Converts a font size.
        /// </summary>
        /// <param name="fontSize">An original font size.</param>
        /// <returns>A converted font size.</returns>
        double ConverFontSize(double fontSize);

        /// <summary>
        /// Converts a line pattern.
        /// </summary>
        /// <param name="linePatternNumber">An original line pattern number.</param>
        /// <returns>A converted line pattern.</returns>
        LinePattern ConvertLinePattern(int linePatternNumber);

        /// <summary>
        /// Gets a fill.
        /// </summary>
        /// <param name="shape">A Visio shape.</param>
        /// <returns>A fill.</returns>
        FillPattern GetFill(VisioShape shape);
    }
}
