namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// A style sheet acceptable.
    /// </summary>
    public interface IStyleSheetAcceptable
    {
        /// <summary>
        /// Gets a fill style.
        /// </summary>
        int? FillStyle { get; }

        /// <summary>
        /// Gets a line style.
        /// </summary>
        int? LineStyle { get; }

        /// <summary>
        /// Gets a text style.
        /// </summary>
        int? TextStyle { get; }
    }
}
