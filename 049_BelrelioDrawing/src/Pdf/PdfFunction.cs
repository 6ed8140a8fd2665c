using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Exponential interpolation function (type 2, N 1) from one RGB color to the next; the
    /// stitching function of a gradient with more than two stops refers to one per pair of stops.
    /// </summary>
    public class PdfFunction : PdfObject
    {
        public PdfFunction(PdfFile file, Color color0, Color color1) : base(file)
        {
            Color0 = color0;
            Color1 = color1;
        }

        public Color Color0 { get; }

        public Color Color1 { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/FunctionType 2 /N 1 /Domain [0 1] /C0 [{FormatColor(Color0)}] /C1 [{FormatColor(Color1)}]");
        }

        private static string FormatColor(Color color)
        {
            return $"{PdfFile.FormatDouble(color.R / 255.0)} {PdfFile.FormatDouble(color.G / 255.0)} {PdfFile.FormatDouble(color.B / 255.0)}";
        }
    }
}
