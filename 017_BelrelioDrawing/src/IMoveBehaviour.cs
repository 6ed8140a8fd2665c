/*
 * Stateful dispatch interface on drawing elements that extends ITransformer. StartTransform and
 * EndTransform bracket a move, with an optional snap box, related elements and an overlay.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [DispatchInterface(Key = typeof(IDrawingElement), IsStateful = true, SupportInheritance = true)]
    public interface IMoveBehaviour : ITransformer
    {
        void StartTransform();
        void EndTransform();

        Rectangle2D? GetSnapBoundingBox();
        IEnumerable<IDrawingElement> GetRelatedElements();

        void DrawOverlay(IDrawingContext context);
    }
}
