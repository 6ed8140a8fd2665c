namespace Belrelio.Drawing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Belrelio;

    /// <summary>
    /// The LineCapToVisualsConverter class.
    /// </summary>
    public class LineCapToVisualsConverter : ValueConverter<FrameworkElement, LineCap>
    {
        /// <summary>
        /// Gets or sets a value indicating whether to show start cap.
        /// </summary>
        public bool ShowStartCap { get; set; }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Visual.</returns>
        public override FrameworkElement Convert(LineCap value)
        {
            var control = new Canvas();

            // The 30 by 20 canvas fits a cap drawn at its vertical middle, y = 10.
            control.Width = 30;
            control.Height = 20;

            var context = new SilverlightDrawingContext();
            context.SetCanvas(control);

            // The start cap sits at the left edge pointing 180 degrees; the end cap sits at the
            // right edge pointing 0 degrees.
            if (this.ShowStartCap)
            {
                value.Draw(context, new Vector2D(0, 10), 180, FillPattern.Black, 1); 
            }
            else
            {
                value.Draw(context, new Vector2D(30, 10), 0, FillPattern.Black, 1);
            }

            return control;
        }
    }
}
