/*
 * Emits an axial (linear) shading pattern for a multi-stop linear fill. The constructor registers
 * the pattern with its page. When the stop count is not two, it also creates one two-colour
 * PdfFunction object for each adjacent pair of stops. WriteBody writes the pattern matrix and the
 * gradient axis mapped into the box. It then writes either one inline interpolation function or a
 * stitching function that refers to those objects by number.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    public class PdfLinearPattern : PdfObject
    {
        private PdfPage page;
        private Rectangle2D box;
        private MultiStepLinearFill mg;
        private AffineTransform trans;
        private List<PdfFunction> functions = new List<PdfFunction>();

        public PdfLinearPattern(PdfFile file, PdfPage page, Rectangle2D box, MultiStepLinearFill mg, AffineTransform trans) : base(file)
        {
            this.page = page;
            // Registering here puts the pattern in the page's /Pattern resources under the name
            // /P{Num}.
            page.AddPattern(this);
            this.box = box;
            this.mg = mg;
            this.trans = trans;
            // With exactly two stops the function is written inline. Otherwise each segment needs
            // its own object, made now so that it has a number by the time WriteBody refers to it.
            if (mg.Stops.Count != 2)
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
            // Start and end points are fractions of the box: box X 10, Y 20, width 100, height 50
            // with start (0, 0.5) gives the axis start (10, 45).
            var p1 = box.X + box.Width * mg.StartPoint.X;
            var p2 = box.Y + box.Height * mg.StartPoint.Y;
            var p3 = box.X + box.Width * mg.EndPoint.X;
            var p4 = box.Y + box.Height * mg.EndPoint.Y;
            var t = this.trans;
            // PDF lists a matrix as a b c d e f, so M00, M10, M01 and M11 form the linear part and
            // M02, M12 the translation.
            writer.WriteLine($"/Matrix [{PdfFile.FormatDouble(t.M00)} {PdfFile.FormatDouble(t.M10)} {PdfFile.FormatDouble(t.M01)} {PdfFile.FormatDouble(t.M11)} {PdfFile.FormatDouble(t.M02)} {PdfFile.FormatDouble(t.M12)}]");
            writer.WriteLine($"/Shading");
            writer.WriteLine($"<<");
            writer.WriteLine($"/ShadingType 2");
            writer.WriteLine($"/ColorSpace /DeviceRGB");
            writer.WriteLine($"/Coords [{PdfFile.FormatVector(new(p1, p2))} {PdfFile.FormatVector(new(p3, p4))}]");
            // Extending both ends paints the first and last colours past the ends of the axis.
            writer.WriteLine($"/Extend [true true]");
            if (mg.Stops.Count == 2)
            {
                writer.WriteLine("/Function << /FunctionType 2 /N 1 /Domain [0 1]");
                for (int i = 0; i < mg.Stops.Count; i++)
                {
                    var color = mg.Stops[i].Color;
                    // Colour channels are scaled from 0–255 to PDF's 0–1 range.
                    writer.Write($" /C{i} [{PdfFile.FormatDouble(color.R / 255.0)} {PdfFile.FormatDouble(color.G / 255.0)} {PdfFile.FormatDouble(color.B / 255.0)}]");
                }
                writer.WriteLine(">>");
            }
            else
            {
                // Bounds are the inner stop offsets only, so offsets 0, 0.3, 0.7, 1 give "0.3
                // 0.7". Encode repeats "0 1" once per segment, so each sub-function runs over its
                // full domain.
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
