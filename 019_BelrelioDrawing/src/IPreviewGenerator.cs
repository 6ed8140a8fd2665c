/*
 * Contract for rendering a drawing element as image bytes at a requested width and height.
 */
using System;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
    public interface IPreviewGenerator
    {
        Byte[] CreatePreviewImage(IDrawingElement element, Int32 imageWidth, Int32 imageHeight);
    }
}
