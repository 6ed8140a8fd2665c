namespace Belrelio.Drawing
{
	public abstract class Adorner : Handle
	{
        /// <summary>
        /// Функция рисует ручку на заданном контексте.
        /// </summary>
        public abstract void Draw(IDrawingContext context);

        /// <summary>
        /// Returns true when the point falls on this adorner. Groups use it to decide which child
        /// gets pointer input.
        /// </summary>
        public abstract bool HitTest(Vector2D point);

        public Adorner(IContainer container) : base(container)
        {
        }
    }
}
