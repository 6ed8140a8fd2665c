/*
 * A page object that collects the resources its drawing uses. Building it creates the page's
 * content-stream object and a drawing context that writes into it. Graphics states, images,
 * patterns, fonts and link annotations are registered through the Add methods and the Fonts set.
 * WriteBody then lists each under a name made from its object number, followed by the page boxes,
 * the annotations and the contents reference.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Belrelio.Drawing.Pdf
{
    public class PdfPage : PdfObject
    {
        /// <summary>
        /// The content stream belongs to this page alone and is made in the constructor.
        /// </summary>
        private PdfPageContent pageContent;
        /// <summary>
        /// Filled by PdfPageContent.GetFontForText for every font the page's text uses.
        /// </summary>
        public HashSet<PdfFont> Fonts = new HashSet<PdfFont>();
        /// <summary>
        /// Sets list a resource once even if it is added repeatedly; xObjects is a list, so a
        /// repeated add is listed again.
        /// </summary>
        private HashSet<PdfGState> gStates = new HashSet<PdfGState>();
        private List<PdfObject> xObjects = new List<PdfObject>();
        private HashSet<PdfLinearPattern> patterns = new HashSet<PdfLinearPattern>();
        private HashSet<PdfRadialPattern> radialPatterns = new HashSet<PdfRadialPattern>();
        private HashSet<PdfTilingPattern> tilingPatterns = new HashSet<PdfTilingPattern>();

        public PdfPage(PdfFile file, Vector2D size, double dpi, PdfPages parent) : base(file)
        {
            Parent = parent;
            pageContent = new PdfPageContent(this);
            Context = new PdfDrawingContext(pageContent, size, dpi);
            Annotations = new List<PdfAnnotation>();
            // The context gets the size and dpi as given, while the page size is converted by To72
            // using the file's Dpi, not the dpi argument.
            Size = PdfFile.To72(size, this.PdfFile.Dpi);
        }

        public PdfDrawingContext Context { get; }
        public PdfPages Parent { get; }
        public Vector2D Size { get; }
        public List<PdfAnnotation> Annotations { get; }

        internal void AddLink(Rectangle2D bounds, string url)
        {
            Annotations.Add(new PdfAnnotation(PdfFile, bounds, url));
        }

        /// <summary>
        /// Returns the new annotation so the caller can set it up further.
        /// </summary>
        internal PdfAnnotation AddLink(Rectangle2D bounds)
        {
            var annotation = new PdfAnnotation(PdfFile, bounds);
            Annotations.Add(annotation);
            return annotation;
        }

        internal void AddGState(PdfGState state)
        {
            gStates.Add(state);
        }

        internal void AddXObject(PdfObject xObject)
        {
            xObjects.Add(xObject);
        }

        internal void AddPattern(PdfLinearPattern pattern)
        {
            patterns.Add(pattern);
        }

        internal void AddPattern(PdfRadialPattern pattern)
        {
            radialPatterns.Add(pattern);
        }

        internal void AddPattern(PdfTilingPattern pattern)
        {
            tilingPatterns.Add(pattern);
        }

        protected override void WriteBody(StreamWriter writer)
        {

            writer.WriteLine($"/Type /Page /Parent {Parent.Num} 0 R");
            writer.WriteLine($"/Resources <</ProcSet [/PDF /Text /ImageC]");
            if (gStates.Count > 0)
            {
                // Each state is named /GS{Num}, and drawing operators have to use that name to
                // refer to it.
                writer.WriteLine($"/ExtGState <<" + string.Join(" ", gStates.Select(g => $"/GS{g.Num} {g.Num} 0 R")) + $">>");
            }
            if (patterns.Count > 0 || radialPatterns.Count > 0 || tilingPatterns.Count > 0)
            {
                // All three pattern kinds share the /P prefix; names stay distinct because object
                // numbers are unique.
                writer.WriteLine($"/Pattern <<{string.Join(" ", patterns.Select(g => $"/P{g.Num} {g.Num} 0 R"))} {string.Join(" ", radialPatterns.Select(g => $"/P{g.Num} {g.Num} 0 R"))} {string.Join(" ", tilingPatterns.Select(g => $"/P{g.Num} {g.Num} 0 R"))} >>");
            }
            if (Fonts.Count > 0)
            {
                writer.WriteLine($"/Font <<" + string.Join(" ", Fonts.Select(o => $"/Font{o.Num} {o.Num} 0 R")) + ">>");
            }
            if (xObjects.Count > 0)
            {
                writer.WriteLine($"/XObject << " + string.Join(" ", xObjects.Select(o => $"/X{o.Num} {o.Num} 0 R")) + " >>");
            }
            writer.WriteLine(">>");
            // MediaBox and CropBox both start at the origin and span the converted page size.
            writer.WriteLine($"/MediaBox [0 0 " + PdfFile.FormatVector(Size) + "]");
            writer.WriteLine($"/CropBox [0 0 " + PdfFile.FormatVector(Size) + "]");
            if (Annotations.Count > 0)
            {
                writer.WriteLine($"/Annots[" + string.Join(" ", Annotations.Select(o => $"{o.Num} 0 R")) + "]");
            }
            writer.WriteLine($"/Contents {pageContent.Num} 0 R");
        }
    }
}
