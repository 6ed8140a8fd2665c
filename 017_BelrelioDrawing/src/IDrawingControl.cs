/*
 * Control contract: set its bounds, draw into a context, take pointer down, move and up events,
 * and raise Invalidated.
 */
using System;

namespace Belrelio.Drawing
{
    public interface IDrawingControl
    {
        void SetBounds(Rectangle2D rectangle);
        void Draw(IDrawingContext context);
        void PointerDown(MouseData data);
        void PointerMove(MouseData data);
        void PointerUp(MouseData data);

        event EventHandler Invalidated;
    }
}
