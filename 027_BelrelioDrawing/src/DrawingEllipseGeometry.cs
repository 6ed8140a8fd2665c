namespace Belrelio.Drawing
{
    /// <summary>
    /// Class that describe ellipse geometry in 2D.
    /// </summary>
    public class DrawingEllipseGeometry : DrawingGeometry
    {
        public DrawingEllipseGeometry()
        {
        }

        /// <summary>
        /// Location is the top-left corner of the bounding box and Size its full width and height,
        /// not radii.
        /// </summary>
        public DrawingEllipseGeometry(Vector2D location, Vector2D size)
        {
            this.Location = location;
            this.Size = size;
        }

        /// <summary>
        /// Gets or sets location of the geometry.
        /// </summary>
        public Vector2D Location { get; set; }

        /// <summary>
        /// Gets or sets size of the ellipse.
        /// </summary>
        public Vector2D Size { get; set; }

        /// <summary>
        /// Build geometry and data for building.
        /// </summary>
        /// <param name="builder">Geometry builder.</param>
        public override void Build(DrawingGeometryBuilder builder)
        {
            builder.BuildEllipseGeometry(this);
        }
    }
}
