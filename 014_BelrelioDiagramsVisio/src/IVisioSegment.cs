namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A Visio segment.
    /// </summary>
    public interface IVisioSegment
    {
        /// <summary>
        /// Gets an Ix attribute.
        /// </summary>
        int Ix { get; }

        /// <summary>
        /// Performs the building of the segment.
        /// </summary>
        /// <param name="builder">A Visio geometry builder.</param>
        void Build(IVisioGeometryBuilder builder);
    }
}
