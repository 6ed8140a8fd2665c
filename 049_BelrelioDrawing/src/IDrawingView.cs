/*
 * View hooks for a drawing: redraw requests, Start and End brackets around view or content
 * manipulation, and display values such as Dpi and adorner scale.
 */
namespace Belrelio.Drawing;

public interface IDrawingView
{
    void InvalidateView();
    void StartViewManipulation(bool useAnimation);
    void EndViewManipulation();
    void StartContentManipulation();
    void EndContentManipulation();

    double Dpi { get; }    
    double AdornerScale { get; }    
    MousePointerType PointerType { get; }
    IHitTestContext HitTestContext { get; }
}
