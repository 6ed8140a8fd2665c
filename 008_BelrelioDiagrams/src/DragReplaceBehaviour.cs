/*
 * Move behaviour for elements that creates a DragReplaceManager when
 * ToolboxDropService.HackDropMode is on as a drag starts. It passes the manager the element's
 * bounding box after every move, lets it draw its overlay, and asks it to try the replacement when
 * the drag ends.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Translates <see cref="Element"/> with replace behaviour.
    /// </summary>
    public class DragReplaceBehaviour : MoveBehaviour<Element>
    {
        private DragReplaceManager manager;

        public override void Move(Vector2D delta)
        {
            // The base move runs first, so the box given to the manager reflects the new position.
            base.Move(delta);

            if (this.manager!=null)
            {
                this.manager.Update(this.Element.GetBoundingBox());
            }
        }

        public override void StartTransform()
        {
            base.StartTransform();

            if (ToolboxDropService.HackDropMode)
            {
                this.manager = new DragReplaceManager(this.Container, this.Element);
            }
        }

        public override void EndTransform()
        {
            base.EndTransform();

            if (this.manager != null)
            {
                this.manager.TryReplace();
                // Cleared after the attempt; the next drag creates a manager again only if the
                // mode is still on.
                manager = null;
            }            
        }

        public override void DrawOverlay(IDrawingContext context)
        {
            if (this.manager != null)
            {
                this.manager.DrawOverlay(context);
            }
        }
    }
}
