/*
 * Draws light gray one-pixel grid lines across the element at GridSpacing intervals, redrawing
 * when the size or the spacing changes. OnRender makes one pass per axis through DrawLines.
 * DrawLines uses a direction and its perpendicular so the same code places vertical and horizontal
 * lines.
 */
using System.Windows;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class GridLinesPresenter : FrameworkElement
    {
        /// <summary>
        /// Created on first render and reused for every later one.
        /// </summary>
        System.Windows.Media.Pen pen;

        public GridLinesPresenter()
        {
            SizeChanged += (d, e) => { this.InvalidateVisual(); };
        }

        public static readonly DependencyProperty GridSpacingProperty =
            DependencyProperty.Register("GridSpacing", typeof(double), typeof(GridLinesPresenter), new PropertyMetadata(20.0, OnGridSpacingChanged));

        public double GridSpacing
        {
            get { return (double)GetValue(GridSpacingProperty); }
            set { SetValue(GridSpacingProperty, value); }
        }

        static void OnGridSpacingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GridLinesPresenter).OnGridSpacingChanged((double)e.NewValue, (double)e.OldValue);
        }

        protected virtual void OnGridSpacingChanged(double newValue, double oldValue)
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// The grid always spans from the origin to the element's current actual size.
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            Rectangle2D gridArea = new Rectangle2D(0, 0, this.ActualWidth, this.ActualHeight);

            DrawLines(drawingContext, gridArea, Direction.Right);
            DrawLines(drawingContext, gridArea, Direction.Down);
        }

        void DrawLines(System.Windows.Media.DrawingContext drawingContext, Rectangle2D gridArea, Direction d)
        {
            if (pen == null)
            {
                pen = new System.Windows.Media.Pen(new SolidColorBrush(System.Windows.Media.Colors.LightGray), 1);
            }
            Direction p = Vector2D.PerpendicularDirection(d);

            double step;
            double start;
            double spacing = this.GridSpacing;
            // Zero or negative spacing draws nothing; it would also never reach 5 in the loop
            // below.
            if (spacing <= 0)
            {
                return;
            }

            // Small spacings are multiplied by 5 until they are at least 5. For example, 0.5
            // becomes 2.5 and then 12.5, so lines are never closer than 5 units.
            while (spacing < 5)
            {
                spacing *= 5;
            }

            step = spacing;
            // Lines start one step past the near edge and stop before the far edge, so neither
            // edge gets a line. A length of 50 with spacing 20 gives lines at 20 and 40.
            for (start = gridArea.TopLeft[d] + step; start < gridArea.BottomRight[d]; start += step)
            {
                Vector2D start1 = new Vector2D();
                Vector2D start2 = new Vector2D();

                start1[d] = start;
                start2[d] = start;
                // Each line is inset by one unit at both ends along the perpendicular axis.
                start1[p] = gridArea.TopLeft[p] + 1;
                start2[p] = gridArea.BottomRight[p] - 1;

                drawingContext.DrawLine(pen, start1.AsPoint(), start2.AsPoint());
            }
        }
    }
}
