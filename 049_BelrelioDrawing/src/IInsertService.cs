/*
 * Inserts elements, replaces the current one, and builds picture or text elements, optionally
 * within given bounds; CanBeReplaced checks an element type first.
 */
using System;

namespace Belrelio.Drawing;

public interface IInsertService
{
    void InsertElement(IDrawingElement element);
    void ReplaceWithElement(IDrawingElement element);
    bool CanBeReplaced(Type elementType);
    IDrawingElement CreatePicture(byte[] imageData);
    IDrawingElement CreateText(string text);

    IDrawingElement CreatePicture(byte[] imageData, Rectangle2D bounds);
    IDrawingElement CreateText(string text, Rectangle2D bounds);
}
