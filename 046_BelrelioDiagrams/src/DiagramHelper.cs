/*
 * Renders one page of a diagram document to a PNG, JPEG, SVG or HTML stream, and loads documents
 * through a serialization service built on first use. The content-type overload picks an export
 * filter. Render then hands the document, page and filter to a new STA thread, which updates the
 * page layout and exports. Failures come back as a message and are rethrown once the thread has
 * joined. The string helpers render into memory and read the result back as text.
 */
using Belrelio.Drawing;
using Belrelio.Export;
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Belrelio.Diagrams
{
    public static class DiagramHelper
    {
        /// <summary>
        /// Assemblies registered with the serialization service, so that types defined in them can
        /// be read back by LoadDocument.
        /// </summary>
        static Assembly[] asms = new[] { 
            typeof(Automated).Assembly,
            typeof(IDrawingElement).Assembly,
            typeof(Element).Assembly,
            typeof(Diagrams.FlowCharts.FlowChartProcess).Assembly,
            typeof(Diagrams.FloorPlans.FloorPlanWall).Assembly, 
            typeof(Drawing.Connections.Connector).Assembly
        };

        private static SerializationService serializationService;
        public static SerializationService SerializationService
        {
            get
            {
                // Built on first access only. Later reads return the same instance, with every
                // assembly in asms already registered.
                if (serializationService == null)
                {
                    serializationService = new SerializationService();
                    foreach (var asm in asms)
                    {
                        serializationService.Register(asm);
                    }
                }
                return serializationService;
            }
        }


        /// <summary>
        /// Maps a content type to a new exporter. Scale is applied only to PNG and JPEG, and the
        /// formatter only to SVG and HTML. Any value outside the four cases yields
        /// default(ExportBase).
        /// </summary>
        private static ExportBase GetFilter(DiagramRenderContentType contentType, double scale, IHyperlinkFormatter formatter = null)
        {
            switch (contentType)
            {
                case DiagramRenderContentType.Png:
                    var png = new PngExport();
                    png.Scale = scale;
                    return png;
                case DiagramRenderContentType.Jpeg:
                    var jpeg = new JpegExport();
                    jpeg.Scale = scale;
                    return jpeg;
                case DiagramRenderContentType.Svg:
                    var svg = new SvgExport();
                    if (formatter != null)
                        svg.HyperlinkFormatter = formatter;
                    return svg;
                case DiagramRenderContentType.Html:
                    var html = new HtmlExport();
                    if (formatter != null)
                        html.HyperlinkFormatter = formatter;
                    return html;
            }
            return default(ExportBase);
        }

        public static void Render(Document document, int pageNumber, ExportBase exportFilter, Stream stream)
        {
            var parameters = new RenderParameters
            {
                Document = document,
                PageNumber = pageNumber,
                ExportFilter = exportFilter,
                ResultStream = stream
            };
            // The export runs on its own thread set to a single-threaded apartment. Join blocks
            // the caller until it finishes, so Render stays synchronous.
            Thread thread = new Thread(new ParameterizedThreadStart(RenderInSTA));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(parameters);
            thread.Join();
            // An exception thrown on the worker cannot reach this caller directly, so the worker
            // stores its message and it is rethrown here as a plain Exception.
            if (!string.IsNullOrEmpty(parameters.ErrorMessage))
                throw new Exception(parameters.ErrorMessage);
        }
        public static void Render(Document document, int pageNumber, DiagramRenderContentType contentType,
            double scale, Stream stream, IHyperlinkFormatter formatter = null)
        {
            Render(document, pageNumber, GetFilter(contentType, scale, formatter), stream);
        }

        /// <summary>
        /// Renders at a fixed scale of 1 into memory and decodes the written bytes as text.
        /// </summary>
        public static string RenderString(Document document, int pageNumber, DiagramRenderContentType contentType, IHyperlinkFormatter formatter = null)
        {
            var stream = new MemoryStream();
            Render(document, pageNumber, contentType, 1, stream, formatter);
            // Rewinds so the reader starts at the first written byte rather than at the end.
            stream.Position = 0;
            return new StreamReader(stream).ReadToEnd();
        }

        public static string RenderMap(Document document, int pageNumber, IHyperlinkFormatter formatter = null)
        {
            var stream = new MemoryStream();
            var exporter = new HtmlExport();
            if (formatter != null)
                exporter.HyperlinkFormatter = formatter;
            // Unlike Render, this export runs on the calling thread with no apartment switch.
            exporter.ExportMap(document, PreparePage(document, pageNumber), stream);
            stream.Position = 0;
            return new StreamReader(stream).ReadToEnd();
        }

        /// <summary>
        /// Updates the layout before export so the map reflects current element positions;
        /// RenderInSTA repeats the same step inline.
        /// </summary>
        private static Page PreparePage(Document document, int pageNumber)
        {
            var page = document.Pages[pageNumber];
            page.LayoutManager.Update();
            return page;
        }

        /// <summary>
        /// Carries the inputs to the worker thread and its error message back, because
        /// ParameterizedThreadStart passes a single object.
        /// </summary>
        class RenderParameters
        {
            public Document Document { get; set; }
            public Stream ResultStream { get; set; }
            public ExportBase ExportFilter { get; set; }
            public string ErrorMessage { get; set; }
            public int PageNumber { get; set; }
        }

        private static void RenderInSTA(object pars)
        {
            var parameters = pars as RenderParameters;
            try
            {
                var doc = parameters.Document;
                var page = doc.Pages[parameters.PageNumber];
                page.LayoutManager.Update();
                parameters.ExportFilter.Export(doc, page, parameters.ResultStream);
            }
            catch (Exception ex)
            {
                // Only the message is kept; Render reads it after Join and throws.
                parameters.ErrorMessage = ex.Message;
            }
        }

        public static Document LoadDocument(Stream stream)
        {
            // Casts whatever object the package holds to Document.
            return (Document)SerializationService.ReadFromPackage(stream);
        }

    }
}
