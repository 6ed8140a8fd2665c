/*
 * Emits a radial shading pattern for a radial fill. It works in a square space whose side is the
 * box's smaller dimension. The pattern matrix converts drawing units to points with the y axis
 * flipped, stretches the square back to the box's proportions and applies the fill's own
 * transform. The circle centre is shrunk into the square space. Colour stops are handled as in the
 * linear pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    public class PdfRadialPattern : PdfObject
    {
        private PdfPage page;
        private Rectangle2D box;
        private RadialFill mg;
        private List<PdfFunction> functions = new List<PdfFunction>();

        public PdfRadialPattern(PdfFile file, PdfPage page, Rectangle2D box, RadialFill mg) : base(file)
        {
            this.page = page;
            page.AddPattern(this);
            this.box = box;
            this.mg = mg;
            // Only fills with more than two stops get one PdfFunction per adjacent pair; two stops
            // are written inline.
            if (mg.Stops.Count > 2)
            {
                for (var i = 0; i < mg.Stops.Count - 1; i++)
                {
                    functions.Add(new PdfFunction(PdfFile, mg.Stops[i].Color, mg.Stops[i + 1].Color));
                }
            }
        }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /Pattern");
            writer.WriteLine($"/PatternType 2");
            // The 72/Dpi factor turns drawing units into points; the negative y scale and the
            // shift by the page height flip the y axis, because PDF's origin is at the bottom
            // left.
            var trans = AffineTransform.CreateScaleTransform(new Vector2D(72, -72) / PdfFile.Dpi);
            trans = trans.Translate(new Vector2D(0, page.Size.Y));
            var radius = Math.Min(box.Width, box.Height);
            // Box 200 by 100 gives radius 100 and a scale of (2, 1), so a circle in square space
            // becomes an ellipse that fits the box.
            trans = trans.Scale(new Vector2D(box.Width / radius, box.Height / radius));
            trans = trans * mg.Transform;
            writer.WriteLine($"/Matrix [{PdfFile.FormatDouble(trans.M00)} {PdfFile.FormatDouble(trans.M10)} {PdfFile.FormatDouble(trans.M01)} {PdfFile.FormatDouble(trans.M11)} {PdfFile.FormatDouble(trans.M02)} {PdfFile.FormatDouble(trans.M12)}]");
            writer.WriteLine($"/Shading");
            writer.WriteLine($"<<");
            writer.WriteLine($"/ShadingType 3");
            writer.WriteLine($"/ColorSpace /DeviceRGB");
            // The inverse of the stretch above: for box 200 by 100 at the origin with centre (0.5,
            // 0.5), the point (100, 50) becomes (50, 50).
            var tr2 = AffineTransform.CreateScaleTransform(new Vector2D(radius / box.Width, radius / box.Height));
            var cp = tr2.Apply(box.Location + new Vector2D(box.Width * mg.Center.X, box.Height * mg.Center.Y));
            // The shading runs from a zero-radius circle at the centre to a circle of mg.Radius
            // times the smaller side; for example, Radius 0.5 with a 100 side gives 50.
            writer.WriteLine($"/Coords [{PdfFile.FormatVector(cp)} 0 {PdfFile.FormatVector(cp)} {PdfFile.FormatDouble(mg.Radius * Math.Min(box.Width, box.Height))}]");
            writer.WriteLine($"/Extend [true true]");
            if (mg.Stops.Count == 2)
            {
                writer.WriteLine("/Function << /FunctionType 2 /N 1 /Domain [0 1]");
                for (int i = 0; i < mg.Stops.Count; i++)
                {
                    var color = mg.Stops[i].Color;
                    writer.Write($" /C{i} [{PdfFile.FormatDouble(color.R / 255.0)} {PdfFile.FormatDouble(color.G / 255.0)} {PdfFile.FormatDouble(color.B / 255.0)}]");
                }
                writer.WriteLine(">>");
            }
            else
            {
                // As in the linear pattern, Bounds are the inner stop offsets, and Encode has one
                // "0 1" per segment.
                string bounds = string.Join(" ", mg.Stops.Select(s => PdfFile.FormatDouble(s.Offset)).Skip(1).Take(mg.Stops.Count - 2));
                string encodes = string.Join(" ", mg.Stops.Skip(1).Select(s => "0 1"));

                writer.Write($"/Function <</FunctionType 3 /Domain[0 1] /Bounds[{bounds}] /Encode[{encodes}] ");
                writer.Write($"/Functions[");
                writer.Write(string.Join(" ", functions.Select(s => $"{s.Num} 0 R")) ?? "");
                writer.Write($"] ");
                writer.WriteLine(">>");
            }
            writer.WriteLine($">>");
        }
    }
}
