using System.IO;

namespace Belrelio.Drawing.Pdf
{
    /// <summary>
    /// Graphics state parameter dictionary holding the constant alpha for filling (ca) and
    /// stroking (CA). Page content selects it with /GS plus its object number and the gs operator.
    /// </summary>
    public class PdfGState : PdfObject
    {
        public PdfGState(PdfFile file, double fillOpacity, double strokeOpacity) : base(file)
        {
            FillOpacity = fillOpacity;
            StrokeOpacity = strokeOpacity;
        }

        public double FillOpacity { get; }

        public double StrokeOpacity { get; }

        protected override void WriteBody(StreamWriter writer)
        {
            writer.WriteLine($"/Type /ExtGState /ca {PdfFile.FormatDouble(FillOpacity)} /CA {PdfFile.FormatDouble(StrokeOpacity)}");
        }
    }
}
