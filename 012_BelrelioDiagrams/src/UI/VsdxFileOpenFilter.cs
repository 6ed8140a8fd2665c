/*
 * Opens Visio VSDX packages the same way as VDX files, through the Visio importer and a newly
 * created text measurer.
 */
using System;
using System.IO;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
    public class VsdxFileOpenFilter:IFileOpenFilter<Document>
    {
        private Func<ITextMeasure> createTextMeasure;

        public VsdxFileOpenFilter(Func<ITextMeasure> createTextMeasure)
        {
            this.createTextMeasure = createTextMeasure;
        }
        
        public string Extension => "vsdx";
        public bool IsNativeFormat => false;

        public Document ReadFromStream(Stream stream)
        {
            // Each call builds a new importer and measurer, so nothing is shared between reads.
            return new VisioImporter(createTextMeasure()).ImportVsdx(stream);
        }
    }
}
