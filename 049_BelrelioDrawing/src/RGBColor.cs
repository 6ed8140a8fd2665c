namespace Belrelio.Drawing
{
    using System;

    /// <summary>
    /// Represents a color in an RGB color model.
    /// </summary>
    public struct RGBColor
    {
        /// <summary>
        /// Gets or sets red component of a color.
        /// </summary>
        /// <value>Red component.</value>
        public double Red { get; set; }

        /// <summary>
        /// Gets or sets green component of a color.
        /// </summary>
        /// <value>Green component.</value>
        public double Green { get; set; }

        /// <summary>
        /// Gets or sets blue component of a color.
        /// </summary>
        /// <value>Blue component.</value>
        public double Blue { get; set; }

        /// <summary>
        /// Gets or sets alpha channel value.
        /// </summary>
        /// <value>Alpha channel value.</value>
        public double Alpha { get; set; }

        /// <summary>
        /// Creates <see cref="Belrelio.Color"/> from RGB color instance.
        /// </summary>
        /// <returns>New instance of <see cref="Belrelio.Color"/> class.</returns>
        public Belrelio.Color ToColor() => Belrelio.Color.FromArgb(
                    Convert.ToByte(this.Alpha * 255),
                    Convert.ToByte(this.Red * 255), Convert.ToByte(this.Green * 255), Convert.ToByte(this.Blue * 255));

        /// <summary>
        /// Creates <see cref="RGBColor"/> from <see cref="Belrelio.Color"/> instance.
        /// </summary>
        /// <param name="color">Source color.</param>
        /// <returns>New instance of <see cref="RGBColor"/> class.</returns>
        public static RGBColor FromColor(Belrelio.Color color) => new RGBColor
        {
            Red = color.R / (double)255,
            Green = color.G / (double)255,
            Blue = color.B / (double)255,
            Alpha = color.A / (double)255,
        };
    }
}
