using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// The file formats a page can be exported to; each export filter writes one of them.
    /// </summary>
    public enum DrawingExportFormat
    {
        Png,
        Jpeg,
        Svg,
        Pdf,
        Visio,
        Vdx = Visio
    }

    /// <summary>
    /// Writes a page of a document to a stream in one format, under its file extension.
    /// </summary>
    public interface IFileExportFilter
    {
        string Extension { get; }

        DrawingExportFormat Format { get; }

        Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream);
    }

    /// <summary>
    /// What the user chose for an export: the area of the page (in page units), the size of the
    /// picture in pixels with its scale and resolution, and whether the grid and a transparent
    /// background are wanted.
    /// </summary>
    public interface IFileExportParameters
    {
        Rectangle2D ExportBounds { get; }

        int Width { get; }

        int Height { get; }

        double Scale { get; }

        int DPI { get; }

        bool ExportGrid { get; }

        bool TransparentBackground { get; }
    }
}
