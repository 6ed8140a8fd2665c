/*
 * Stateful dispatch interface extending ITransformer for moving elements, adding start and end
 * calls, an optional snap bounding box, related elements and drawing an overlay.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(IDrawingElement), IsStateful = true)]
	public interface IMoveBehaviour: ITransformer
	{
		void StartTransform();
		void EndTransform();
		Rectangle2D? GetSnapBoundingBox();
		IEnumerable<IDrawingElement> GetRelatedElements();
		void DrawOverlay(IDrawingContext context);
	}
}
