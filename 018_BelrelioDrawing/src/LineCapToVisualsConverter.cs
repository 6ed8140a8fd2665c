/*
 * Draws a preview of a LineCap onto a new 30 by 20 canvas; any other value gives null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class LineCapToVisualsConverter : ValueConverter<FrameworkElement, object>
    {
        public bool ShowStartCap { get; set; }

        public override FrameworkElement Convert(object value)
        {
            var lineCap = value as LineCap;

            if(lineCap != null)
            {
                var canvas = new Canvas();
                canvas.Width = 30;
                canvas.Height = 20;

                var ctx = new XamlDrawingContext();
                ctx.SetCanvas(canvas);

                // Both caps sit at the vertical middle, y 10, drawn with FillPattern.Black: a
                // start cap at the left edge at angle 180, or an end cap at the right edge at
                // angle 0.
                if(ShowStartCap)
                {
                    lineCap.Draw(ctx, new Vector2D(0, 10), 180, FillPattern.Black, 1);
                }else
                {
                    lineCap.Draw(ctx, new Vector2D(30, 10), 0, FillPattern.Black, 1);
                }


                return canvas;
            }else
            {
                return null;
            }
        }
    }
}
