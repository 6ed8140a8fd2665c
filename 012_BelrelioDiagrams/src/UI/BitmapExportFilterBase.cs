/*
 * Renders a diagram page into a bitmap image written to a stream. Subclasses supply only the file
 * extension, the export format and the bitmap encoding. WriteToStream fills the background, scales
 * the page, shifts it so the export bounds start at the output origin, draws an optional grid and
 * the diagram, and then closes both transforms.
 */
using Belrelio.Drawing;
using System;
using System.Threading.Tasks;
using System.IO;

namespace Belrelio.Diagrams.UI
{
    public abstract class BitmapExportFilterBase : IFileExportFilter
    {
        public BitmapExportFilterBase(IImageRenderer renderer)
        {
            Renderer = renderer;
        }

        public abstract string Extension { get; }
        public abstract DrawingExportFormat Format { get; }
        protected abstract BitmapFormat BitmapFormat { get; }

        protected IImageRenderer Renderer { get; }

        public async Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream)
        {
            await Renderer.RenderImage(context =>
            {
                // The background is drawn before any transform, so it covers the full output size
                // in output coordinates.
                if (!page.BackgroundColor.IsTransparent)
                {
                    context.DrawRectangle(Vector2D.Empty, new Vector2D(parameters.Width, parameters.Height), 0, new SolidFill(page.BackgroundColor), null);
                }
                context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(parameters.Scale, parameters.Scale)));
                // The translate is nested inside the scale, so page points are shifted first and
                // then scaled. With bounds at (100,50) and scale 2, the point (110,60) lands at
                // (20,20).
                context.StartTransform(AffineTransform.CreateTranslateTransform(-parameters.ExportBounds.Location));

                if (parameters.ExportGrid)
                {
                    var bounds = parameters.ExportBounds;

                    // Scale is 1 because the context transform already applies the export scale.
                    var gridPresenter = new GridPresenter()
                    {
                        GridSpacing = page.GridSpacing, Scale = 1
                    };

                    gridPresenter.DrawGrid(bounds, bounds, Vector2D.Empty, context, page.GridColor);
                }

                DiagramProjector.Instance.Draw(page, context, null, false);
                // The transforms close in reverse order: the translate first, then the scale.
                context.EndTransform();

                context.EndTransform();
            }, stream, BitmapFormat, parameters.DPI, parameters.Width, parameters.Height, parameters.TransparentBackground);
        }
    }
}
