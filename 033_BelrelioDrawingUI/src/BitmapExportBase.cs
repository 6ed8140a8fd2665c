/*
 * Abstract base for exporters that produce bitmaps, adding a transparent-background flag and a
 * scale factor that starts at 1.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Core;

namespace Belrelio.Drawing.UI
{
    public abstract class BitmapExportBase : ExportBase
    {
        public BitmapExportBase()
        {
            Scale = 1;
        }

        public Boolean TransparentBackground { get; set; }

        public Double Scale { get; set; }
    }
}
