using Belrelio;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Represent a different fill pattern used to fill a <see cref="DrawingGeometry">geometry</see>.
    /// Available types of FillPattern are a set of solid colours and a set of patterns. 
    /// </summary>
    public abstract class FillPattern : Sealable 
    {
        /// <summary>
        /// FillPattern that denotes that a <see cref="DrawingGemetry">geometry</see> should not be filled at all.
        /// It's a <see cref="SolidFill"></see> with a <see cref="Color.Transparent">Transparent color</see>.
        /// </summary>
        public static readonly FillPattern Transparent = new SolidFill(Color.Transparent).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.White">White color</see>.
        /// </summary>
        public static readonly FillPattern White = new SolidFill(Color.White).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Black">Black color</see>.
        /// </summary>
        public static readonly FillPattern Black = new SolidFill(Color.Black).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Blue">Blue color</see>.
        /// </summary>
        public static readonly FillPattern Blue = new SolidFill(Color.Blue).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.DarkGray">DarkGray color</see>.
        /// </summary>
        public static readonly FillPattern DarkGray = new SolidFill(Color.DarkGray).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Green">Green color</see>.
        /// </summary>
        public static readonly FillPattern Green = new SolidFill(Color.Green).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.LightGray">LightGray color</see>.
        /// </summary>
        public static readonly FillPattern LightGray = new SolidFill(Color.LightGray).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Orange">Orange color</see>.
        /// </summary>
        public static readonly FillPattern Orange = new SolidFill(Color.Orange).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Red">Red color</see>.
        /// </summary>
        public static readonly FillPattern Red = new SolidFill(Color.Red).GetSealedVersion();

        /// <summary>
        /// FillPattern that fills a <see cref="DrawingGeometry">geometry</see> with a <see cref="Color.Yellow">Yellow color</see>.
        /// </summary>
        public static readonly FillPattern Yellow = new SolidFill(Color.Yellow).GetSealedVersion();

        /// <summary>
        /// Visits concrete type of this instance. It's the core of the pattern visitor.
        /// </summary>
        /// <param name="visitor">Visitor that visits instance of this type.</param>
        public abstract void Visit(IFillPatternVisitor visitor);

        /// <summary>
        /// Erases a pattern of <see cref="FillPattern"/> and returns a <see cref="Color"/> according to it.
        /// </summary>
        /// <returns>Color representing the FillPattern.</returns>
        public abstract Color GetReplaceColor();

        /// <summary>
        /// Applies a transformation to this <see cref="FillPattern"/>. If the <see cref="FillPattern"/> is not transformable, returns current <see cref="FillPattern"/>
        /// </summary>
        /// <param name="transform">The transform</param>
        /// <returns>The <see cref="FillPattern"/> with applyed transformation</returns>
        public abstract FillPattern ApplyTransform(AffineTransform transform);

        /// <summary>
        /// Aligns <see cref="FillPattern"/> content to element bounds.
        /// </summary>
        /// <param name="bounds">Element bounds</param>
        /// <returns>A new <see cref="FillPattern"/> aligned to the element.</returns>
        public abstract FillPattern AlignToBounds(Rectangle2D bounds);

        /// <summary>
        /// Denotes if this <see cref="FillPattern"/> is transparent.
        /// </summary>
        public bool IsTransparent => IsFillTransparent(this);

        /// <summary>
        /// Denotes if this <see cref="FillPattern"/> is transparent.
        /// </summary>
        /// <param name="fillPattern">The Fillpattern</param>
        public static bool IsFillTransparent(FillPattern fillPattern) =>
            fillPattern is null || (fillPattern is SolidFill sf ? sf.Color.A == 0 : false);

        /// <summary>
        /// When true the fill's coordinates are absolute on the page rather than relative to the
        /// shape being filled.
        /// </summary>
        public abstract bool IsInAbsoluteCoordinates { get; }
    }
}
