/*
 * Inserts or replaces elements, and creates picture or text elements with or without explicit
 * bounds.
 */
namespace Belrelio.Drawing
{
    public interface IInsertService
    {
        void InsertElement(IDrawingElement element);
        void ReplaceWithElement(IDrawingElement element);
        bool CanBeReplaced(System.Type elementType);

        IDrawingElement CreatePicture(byte[] imageData);
        IDrawingElement CreateText(string text);
        IDrawingElement CreatePicture(byte[] imageData, Rectangle2D bounds);
        IDrawingElement CreateText(string text, Rectangle2D bounds);
    }
}
