/*
 * Pans the view by following the pointer. After a 7-unit drag threshold it starts a view
 * manipulation. Each move pans by the distance since the previous move, and End closes the
 * manipulation only if one was started.
 */
namespace Belrelio.Drawing
{
    public class PanToolBehaviour : ToolBehaviour<Tool>
    {
        /// <summary>
        /// panPos follows the last pointer position for incremental panning, while startPos stays
        /// at the press point for the threshold test.
        /// </summary>
        private Vector2D panPos;
        private Vector2D startPos;

        public PanToolBehaviour(Tool tool)
            : base(tool)
        { }

        public override void Prepare(MouseData data)
        {
            panPos = data.Position;
            startPos = data.Position;
        }

        public override void Move(MouseData data)
        {
            if (!IsActive && (startPos - data.Position).Length > 7)
            {
                IsActive = true;

                // The view manipulation begins only once the threshold is crossed, so a short tap
                // never opens one.
                Tool.ViewModel.StartViewManipulation(false);
            }

            if (IsActive)
            {
                // Pans by the step since the last event: moving from x 100 to 110 pans by 10, and
                // panPos then becomes 110 for the next step.
                Tool.ViewModel.PanView(data.Position - panPos);
                panPos = data.Position;
            }
        }

        public override void End(MouseData data)
        {
            if (IsActive)
            {
                Tool.ViewModel.EndViewManipulation();
            }
        }
    }
}
