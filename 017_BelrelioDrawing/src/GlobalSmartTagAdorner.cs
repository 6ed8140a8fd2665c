/*
 * Point adorner fixed at a position given at construction and styled as a smart tag. When clicked,
 * it opens the smart tag popup through the container's ISmartTagExecutor.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class GlobalSmartTagAdorner : PointAdornerBase
    {
        public GlobalSmartTagAdorner(IContainer container, IDrawingElement element, Vector2D position)
            : base(container, element, "", InvalidateMode.None)
        {
            this.Position = position;
        }

        public Vector2D Position { get; private set; }

        protected override void UpdateCore()
        {
            // Position is set only in the constructor, so every update puts the point back at that
            // spot without any view conversion.
            this.Point = this.Position;
        }

        public override void Click()
        {
            List<SmartTagItem> tags = new List<SmartTagItem>();

            var executor = Container.Resolve<ISmartTagExecutor>();

            executor.ShowSmartTagsPopup(tags, this.Point);
        }

        public override string GetStyle()
        {
            return "SmartTag";
        }
    }
}
