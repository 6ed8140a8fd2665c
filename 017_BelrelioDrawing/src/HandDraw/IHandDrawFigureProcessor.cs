/*
 * Visitor over recognized figures with one Process overload per figure type; each figure's
 * Process(this) selects the overload for its own class.
 */
namespace Belrelio.Drawing.HandDraw
{
    public interface IHandDrawFigureProcessor
    {
        void Process(HandDrawEllipse ellipse);
        void Process(HandDrawRectangle rectangle);
        void Process(HandDrawDiamond diamond);
        void Process(HandDrawParallelogram parallelogram);
        void Process(HandDrawLine line);
        void Process(HandDrawPolyline polyline);
        void Process(HandDrawTrapezoid trapezoid);
        void Process(HandDrawUnknown figure);
    }
}
