// Stand-in for SkiaSharp.Views.Blazor's SKGLView (no registry serves that package): a <canvas> with the
// attributes it is given. The real view paints through WebGL under WebAssembly; this one paints nothing.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SkiaSharp.Views.Blazor
{
    public class SKGLView : ComponentBase
    {
        [Parameter]
        public Action<SKPaintGLSurfaceEventArgs> OnPaintSurface { get; set; }

        [Parameter]
        public bool IgnorePixelScaling { get; set; }

        [Parameter]
        public bool EnableRenderLoop { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// Asks for a new frame; with no GL surface here there is nothing to paint.
        /// </summary>
        public void Invalidate()
        {
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "canvas");
            builder.AddMultipleAttributes(1, AdditionalAttributes);
            builder.CloseElement();
        }
    }
}
