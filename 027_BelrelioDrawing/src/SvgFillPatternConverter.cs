using System.Windows.Media;
using Belrelio;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Svg fill pattern converter.
    /// </summary>
    [ExcludeDocumentation]
    internal class SvgFillPatternConverter : IFillPatternVisitor
    {
        /// <summary>
        /// The number patter.
        /// </summary>
        public const string NumberPatter = "#NUMBER";

        /// <summary>
        /// The result.
        /// </summary>
        private string result;

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The to string.</returns>
        /// <param name="fill">Fill.</param>
        public static string ConvertToString(FillPattern fill)
        {
            // A fresh converter per call keeps the result of one fill from leaking into another.
            var converter = new SvgFillPatternConverter();
            fill.Visit(converter);
            // This stays null if the fill's Visit calls none of the methods below.
            return converter.result;
        }

        #region IFillPatternVisitor implementation

        /// <summary>
        /// Visit the specified fill.
        /// </summary>
        /// <param name="fill">Fill.</param>
        public void Visit(LinearFill fill)
        {
            // The "#NUMBER" placeholder stays in the returned text. For example, this returns
            // "url(#linearGradient#NUMBER)", and the caller has to put in the gradient's id.
            this.result = string.Format("url(#linearGradient{0})", NumberPatter);
        }

        /// <summary>
        /// Visit the specified fill.
        /// </summary>
        /// <param name="fill">Fill.</param>
        public void Visit(MultiStepLinearFill fill)
        {
            this.result = string.Format("url(#linearGradient{0})", NumberPatter);
        }

        /// <summary>
        /// Visit the specified fill.
        /// </summary>
        /// <param name="fill">Fill.</param>
        public void Visit(RadialFill fill)
        {
            this.result = string.Format("url(#radialGradient{0})", NumberPatter);
        }

        /// <summary>
        /// Visit the specified fill.
        /// </summary>
        /// <param name="fill">Fill.</param>
        public void Visit(SolidFill fill)
        {
            // Only R, G and B are written, so a solid fill's alpha channel is not part of this
            // string.
            this.result = string.Format("rgb({0},{1},{2})", fill.Color.R, fill.Color.G, fill.Color.B);
        }

        #endregion
    }
}
