/*
 * Exports only the given page as SVG with text turned into curves, using the injected processor
 * and a new DiagramProjector.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;

namespace Belrelio.Diagrams.UI
{
    public class SvgExportFilter : IFileExportFilter
    {
        private Func<ITextMeasure> createTextMeasure;

        public SvgExportFilter(Func<ITextMeasure> createTextMeasure, IDrawingProcessor processor)
        {
            this.createTextMeasure = createTextMeasure;
            Processor = processor;
        }

        public IDrawingProcessor Processor { get; }
        public DrawingExportFormat Format => DrawingExportFormat.Svg;

        public string Extension => "svg";

        public Task WriteToStream(Document document, Page page, IFileExportParameters parameters, Stream stream)
        {
            createTextMeasure();
            Drawing.Svg.SvgDrawingContext.RenderSvgWithTextAsCurves(page, stream, Processor, new DiagramProjector());
            // Rendering runs synchronously, so an already completed task is returned.
            return Task.FromResult(0);
        }
    }
}
