/*
 * Imports an SVG stream as a new single-page general document. The converter draws into a
 * path-shape context, the size it returns sets the paper, and every element it produces goes onto
 * one layer.
 */
using System;
using System.IO;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio.Drawing.Svg;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    public class SvgFileOpenFilter:IFileOpenFilter<Document>
    {
        private Func<ITextMeasure> createTextMeasure;

        public SvgFileOpenFilter(Func<ITextMeasure> createTextMeasure)
        {
            this.createTextMeasure = createTextMeasure;
        }
        
        public string Extension => "svg";

        public bool IsNativeFormat => false;

        public Document ReadFromStream(Stream stream)
        {
            var measure = createTextMeasure();
            
            var output=new PathShapeDrawingContext(measure);
            var size=SVGConverter.Convert(stream, output, measure);
            var paperSize=PaperSize.Pixels640x480;
            // The paper falls back to the named 640x480 pixel size unless the converter reports a
            // positive width and height.
            if (size.X > 0 && size.Y > 0)
            {
                paperSize = new PaperSize(size.Y, size.X, "Custom", MeasureUnit.Pixel);
            }
            
            var layer = new Layer { Name = "Layer" };
            
            var doc = new Document{DocumentType=new GeneralDocumentType()};
            // The page turns the grid, snapping and the dynamic grid off and measures in pixels,
            // matching the pixel units given to the paper size.
            doc.Pages.Add(new Page { DynamicGrid = false, ShowGrid = false, SnapToGrid = false, PaperSize = paperSize, DrawingMeasureUnit=MeasureUnit.Pixel,LayoutAutoUpdate = true,
                Elements = { layer }, CurrentLayer = layer});
            
            // Elements are added after the page is built, in the order the converter produced
            // them.
            foreach (var processElement in output.Result)
            {
                layer.Elements.Add(processElement);
            }
            
            return doc;
        }
    
    }
}
