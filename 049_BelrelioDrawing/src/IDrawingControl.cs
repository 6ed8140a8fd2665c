/*
 * A control that draws itself, takes its bounds and pointer down, move and up input, and raises
 * Invalidated.
 */
using System;

namespace Belrelio.Drawing;

public interface IDrawingControl
{
    void SetBounds(Rectangle2D rectangle);
    void Draw(IDrawingContext context);

    void PointerDown(MouseData data);
    void PointerMove(MouseData data);    
    void PointerUp(MouseData data);
    
    event EventHandler Invalidated;
}
