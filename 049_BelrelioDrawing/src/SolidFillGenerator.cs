namespace Belrelio.Drawing
{
    /// <summary>
    /// Generates solid patterns using colors from <see cref="ColorGenerator"/>.
    /// </summary>
    public class SolidFillGenerator : FillGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SolidFillGenerator"/>
        /// class.
        /// </summary>
        public SolidFillGenerator()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidFillGenerator"/>
        /// class.
        /// </summary>
        /// <param name="colorGenerator">Color generator to use.</param>
        public SolidFillGenerator(ColorGenerator colorGenerator)
        {
            // The parameterless constructor leaves ColorGenerator unset. It must be assigned
            // before GetFill, which calls it for every index.
            this.ColorGenerator = colorGenerator;
        }

        /// <summary>
        /// Gets or sets color generator that provides colors for solid fills.
        /// </summary>
        public ColorGenerator ColorGenerator { get; set; }

        /// <summary>
        /// Gets a pattern by index.
        /// </summary>
        /// <param name="index">Pattern index.</param>
        /// <returns>Pattern instance.</returns>
        public override FillPattern GetFill(int index) => new SolidFill
        {
            Color = this.ColorGenerator.GetColor(index),
        };
    }
}
