namespace Belrelio.Drawing
{
    using System.Globalization;
    using Belrelio.Serialization;

    /// <summary>
    /// Represents a <see cref="LineCap"/> that defines shape of cap and defined with
    /// a path.
    /// </summary>
    [StoredClass("PathLineCap")]
    internal class PathLineCap : LineCap
    {
        /// <summary>
        /// Name property storage.
        /// </summary>
        private string name;

        /// <summary>
        /// Path property storage.
        /// </summary>
        private string path;

        /// <summary>
        /// UseWhiteFill property storage.
        /// </summary>
        private bool useWhiteFill;

        /// <summary>
        /// Size property storage.
        /// </summary>
        private double size;

        /// <summary>
        /// Initializes a new instance of the <see cref="PathLineCap"/>
        /// class.
        /// </summary>
        /// <param name="name">Name of cap.</param>
        /// <param name="path">Prototype path.</param>
        /// <param name="useWhiteFill">Determines whether whitefill strokes.</param>
        /// <param name="size">Size of cap.</param>
        public PathLineCap(string name, string path, bool useWhiteFill, double size)
        {
            // The setters run through CheckIsNotSealed, so construction goes through the same
            // guard as any later assignment.
            this.Name = name;
            this.Path = path;
            this.UseWhiteFill = useWhiteFill;
            this.Size = size;
        }

        /// <summary>
        /// Gets name of cap type.
        /// </summary>
        [StoredProperty]
        public string Name
        {
            get => this.name;

            private set
            {
                // Every setter of this class is guarded the same way.
                this.CheckIsNotSealed();
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets path description which defines a shape of cap.
        /// </summary>
        [StoredProperty]
        private string Path
        {
            get => this.path;

            set
            {
                this.CheckIsNotSealed();
                this.path = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether white fill shall be used.
        /// </summary>
        [StoredProperty]
        private bool UseWhiteFill
        {
            get => this.useWhiteFill;

            set
            {
                this.CheckIsNotSealed();
                this.useWhiteFill = value;
            }
        }

        /// <summary>
        /// Gets or sets a size of cap.
        /// </summary>
        [StoredProperty]
        private double Size
        {
            get => this.size;

            set
            {
                this.CheckIsNotSealed();
                this.size = value;
            }
        }

        /// <summary>
        /// Gets point from a string description.
        /// </summary>
        /// <param name="s">Point defined by string pair separated by comma.</param>
        /// <param name="transform">Transformation.</param>
        /// <returns>Converted point.</returns>
        private Vector2D GetPoint(string s, AffineTransform transform)
        {
            // The input must be "x,y" with no spaces, because Draw splits tokens on spaces.
            // Numbers are read with the invariant culture, so "." is the decimal separator.
            string[] parts = s.Split(',');
            Vector2D point = new Vector2D(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            return transform.Apply(point);
        }

        /// <summary>
        /// Draws a line end cap.
        /// </summary>
        /// <param name="context"><see cref="IDrawingContext"/> instance.</param>
        /// <param name="location">Location where line is ended.</param>
        /// <param name="angle">Angle in degrees.</param>
        /// <param name="fill">Stroke color.</param>
        /// <param name="strokeThickness">Thickness of stroke.</param>
        public override void Draw(
            IDrawingContext context, Vector2D location, double angle, FillPattern fill, double strokeThickness)
        {
            // A null, empty or whitespace path draws nothing at all, not even an outline.
            if (!string.IsNullOrWhiteSpace(this.Path))
            {
                // Prototype paths live in a 100 × 100 box whose tip is at (100,50). The tip maps
                // to location and (0,50) maps to Size back along angle. (0,100) maps half of Size
                // sideways from there. A point at (50,50) with Size 10 therefore lands 5 units
                // behind the line end.
                AffineTransform transform = AffineTransform.CreateByPoints(
                    new Vector2D(100, 50),
                    new Vector2D(0, 50),
                    new Vector2D(0, 100),
                    location,
                    location - Vector2D.FromPolar(this.Size, GeometryUtilities.ConvertToRadians(angle)),
                    location - Vector2D.FromPolar(
                        this.Size, GeometryUtilities.ConvertToRadians(angle)) +
                    Vector2D.FromPolar(this.Size / 2, GeometryUtilities.ConvertToRadians(angle + 90)));

                // Tokens are space-separated: an operator, then its operands. Repeated spaces are
                // dropped.
                string[] tokens = this.Path.Split(
                    new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                // i always points at the next unread token, and each branch consumes exactly its
                // own operands.
                int i = 0;

                DrawingPathGeometry geometry = new DrawingPathGeometry
                {
                    IsFilled = true,
                };

                // An unrecognised operator consumes only itself and is skipped silently. A missing
                // operand throws IndexOutOfRangeException.
                while (i < tokens.Length)
                {
                    string op = tokens[i++];

                    if (op == "M")
                    {
                        // A second M overwrites the start point instead of starting a new figure.
                        geometry.StartPoint = this.GetPoint(tokens[i++], transform);
                    }
                    else if (op == "L")
                    {
                        geometry.AddLine(this.GetPoint(tokens[i++], transform));
                    }
                    else if (op == "Z")
                    {
                        // Z ends parsing, and any tokens after it are ignored.
                        geometry.IsClosed = true;
                        break;
                    }
                    else if (op == "A")
                    {
                        // arc
                        geometry.AddArc(
                            this.GetPoint(tokens[i++], AffineTransform.CreateIdentity()) * this.Size / 100, // radii
                            double.Parse(tokens[i++], CultureInfo.InvariantCulture), // rotation
                            int.Parse(tokens[i++]), // large-arc
                            int.Parse(tokens[i++]), // sweep
                            this.GetPoint(tokens[i++], transform)); // destination
                    }
                }

                // The interior uses white when UseWhiteFill is set. The outline is always drawn in
                // the given fill with round caps and joins.
                context.DrawGeometry(
                    geometry,
                    this.UseWhiteFill ? FillPattern.White : fill,
                    new Pen(
                        fill,
                        strokeThickness,
                        LinePattern.Solid,
                        0,
                        StrokeCap.Round,
                        StrokeJoin.Round));
            }
        }

        /// <summary>
        /// This method creates a copy of the original instance.
        /// </summary>
        /// <returns>Clone.</returns>
        public override Sealable Clone() => new PathLineCap(this.Name, this.Path, this.UseWhiteFill, this.Size);
    }
}
