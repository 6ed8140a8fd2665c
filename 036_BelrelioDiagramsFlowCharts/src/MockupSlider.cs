/*
 * Draws a slider control as a track line with a triangular thumb placed at RelativePosition. It
 * uses its base's orientation-aware GetPoint and Orientation members.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// полоса прокрутки
    /// </summary>
    [StoredClass("Mockup.Slider")]
    public class MockupSlider : MockupScrollBase
    {
        #region конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public MockupSlider()
        {
            // Sets a stroke width of 2 for the track and the thumb outline.
            StrokeWidth = 2;
        }
        #endregion
        /// <summary>
        /// Вычисляет размер слайдера в текущей ориентации
        /// </summary>
        protected double SliderSize
        {
            get
            {
                // The thumb size is capped at 15 and shrinks with the shape's size across the
                // track; with 10 on that axis it is 10.
                return Math.Min(15, Size[Orientation2]);
            }
        }
		protected override void DrawContent(IDrawingContext context)
		{
            // Draws the track from relative position 0 to 1.
            DrawingExtensions.DrawLine(this, context, GetPoint(0, 0, 0), GetPoint(1, 0, 0));
		    Vector2D focalPoint = GetPoint(RelativePosition, 0, 0);
            Vector2D sliderSize = new Vector2D(SliderSize, SliderSize);
            // This is the corner of a SliderSize square centred on the thumb point; the triangle's
            // corners are offsets from it.
            Vector2D center1 = (focalPoint - sliderSize / 2);
            DrawingExtensions.DrawPolygon(this, context, ForeFill,
                center1,
                center1 + sliderSize.MultiplyComponents(new Vector2D(Orientation, 1, 0)),
                center1 + sliderSize.MultiplyComponents(new Vector2D(Orientation, 0.5, 1)));
        }

    }
}
