/*
 * Base for exporting one scene as a single bitmap. It keeps size parameters that take their
 * dimensions from the scene passed to SetSource, and it copies only the DPI from another bitmap
 * filter. Export resolves an image renderer and draws the scene scaled by the parameters' Scale.
 * It can add a watermark, uses a format chosen by the subclass, and can draw on a transparent
 * background.
 */
using System;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio;
using Belrelio.Animations.Render;

namespace Belrelio.Animations.UI
{
    public abstract class BitmapFrameExportFilterBase:FrameExportFilterBase,IBitmapExportFilter
    {
        /// <summary>
        /// Created up front, so SetSource and CopyParametersFrom can write to it without a null
        /// check.
        /// </summary>
        ExportBitmapSizeParameters bitmapSizeParameters=new ExportBitmapSizeParameters();

        public ExportBitmapSizeParameters BitmapSizeParameters
        {
            get { return bitmapSizeParameters; }
            set { SetProperty(ref bitmapSizeParameters,value); }
        }

        protected abstract BitmapFormat BitmapFormat { get; }

        public override void SetSource(IContainer container, Document document, Scene scene)
        {
            base.SetSource(container, document, scene);

            // A null scene leaves the current width and height as they are.
            if (scene != null)
                bitmapSizeParameters.SetSource(scene.Width, scene.Height);
        }

        public override void CopyParametersFrom(ExportFilterBase filter)
        {
            base.CopyParametersFrom(filter);

            // Only the DPI is taken from another bitmap filter, so each filter keeps the size
            // derived from its own scene; filters without IBitmapExportFilter copy nothing here.
            var bitmapFilter = filter as IBitmapExportFilter;
            if (bitmapFilter != null)
                bitmapSizeParameters.DPI = bitmapFilter.BitmapSizeParameters.DPI;
        }

        /// <summary>
        /// Subclasses override this to request a transparent background; the value is passed as the
        /// last argument to RenderImage.
        /// </summary>
        protected virtual bool GetIsTransparentBackgound()
        {
            return false;
        }

        public async override Task Export(System.IO.Stream stream)
        {
            var renderer = Container.Resolve<IImageRenderer>();
            // Read once, so the drawing callback and the output size below use the same parameters
            // object.
            var parameters = BitmapSizeParameters;
            await renderer.RenderImage((context) =>
                {
                    double s = parameters.Scale;
                    // Scene coordinates are multiplied by Scale, so with Scale 2 a point at (10,5)
                    // is drawn at (20,10).
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(s,s)));
                    AnimatorProjector.Instance.Draw(Scene, context, null, false);
                    // The transform is ended before the watermark is drawn, so the watermark uses
                    // output pixel size and is not scaled.
                    context.EndTransform();
                    if (InsertWatermark)
                        Watermark.DrawWatermark(context,parameters.Width,parameters.Height);
                }, 
                stream, BitmapFormat,96,
                parameters.Width, parameters.Height, GetIsTransparentBackgound());
        }
    }
}
