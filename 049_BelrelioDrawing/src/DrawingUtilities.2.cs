namespace Belrelio.Drawing
{
    /// <summary>
    /// Point on a path together with the tangent direction at that point.
    /// </summary>
    public struct PathPointAtLenght
    {
        public PathPointAtLenght(Vector2D position, Vector2D tangent)
        {
            this.Position = position;
            this.Tangent = tangent;
        }

        public Vector2D Position { get; }
        public Vector2D Tangent { get; }
    }

    /// <summary>
    /// Run of characters starting at StartCharIndex with its layout position.
    /// </summary>
    public struct CharRegion
    {
        public CharRegion(int startCharIndex, int lenght, Vector2D position)
        {
            this.StartCharIndex = startCharIndex;
            this.Lenght = lenght;
            this.Position = position;
        }
        public int StartCharIndex { get; }
        public int Lenght { get; }
        public Vector2D Position { get; }
    }

    /// <summary>
    /// Image size in drawing units and pixels, along with its resolution.
    /// </summary>
    public struct ImageSize
    {
        public ImageSize(Vector2D size, int pixelWidth, int pixelHeight, double dpi)
        {
            Size = size;
            PixelHeight = pixelHeight;
            PixelWidth = pixelWidth;
            Dpi = dpi;
        }
        public Vector2D Size { get; }
        public int PixelHeight { get; }
        public int PixelWidth { get; }
        public double Dpi { get; }
    }
}
