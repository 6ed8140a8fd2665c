/*
 * Opens Visio VDX files by creating a fresh text measurer and passing the stream to the Visio
 * importer, which builds the document.
 */
using System;
using System.IO;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    public class VdxFileOpenFilter:IFileOpenFilter<Document>
    {
        private Func<ITextMeasure> createTextMeasure;
        
        public VdxFileOpenFilter(Func<ITextMeasure> createTextMeasure)
        {
           this.createTextMeasure = createTextMeasure; 
        }
        
        public string Extension => "vdx";
        public bool IsNativeFormat => false;

        public Document ReadFromStream(Stream stream)
        {
            // The factory is called on every read, so each import gets its own measurer.
            var measure = createTextMeasure();
            var importer = new VisioImporter(measure);
            return importer.ImportVdx(stream);
        }
    }
}
