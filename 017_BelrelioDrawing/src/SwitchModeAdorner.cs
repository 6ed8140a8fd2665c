/*
 * Point adorner with no element, styled "SwitchMode", that sits at Position; a new Position takes
 * effect only when the next update copies it to Point.
 */
namespace Belrelio.Drawing
{
    public class SwitchModeAdorner : PointAdornerBase
    {
        public SwitchModeAdorner(IContainer container, Vector2D position)
            : base(container, null, "", InvalidateMode.None)
        {
            this.Position = position;
        }

        public Vector2D Position { get; set; }

        protected override void UpdateCore()
        {
            this.Point = this.Position;
        }

        public override string GetStyle()
        {
            return "SwitchMode";
        }
    }
}
