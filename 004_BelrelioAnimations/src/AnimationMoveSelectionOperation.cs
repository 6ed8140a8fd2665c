/*
 * Moves each selected element by the delta its move-selection base passes in, and hands the copy
 * and pre-selection options to the base unchanged.
 */
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Drags the selected animation elements.
    /// </summary>
    public class AnimationMoveSelectionOperation : MoveSelectionOperationBase
    {
        public AnimationMoveSelectionOperation(IContainer container, bool createCopy = false, SelectAction toSelectAction = SelectAction.AlreadySelected, IDrawingElement toSelect = null)
            : base(container, createCopy, toSelectAction, toSelect)
        {
        }

        protected override void ActualMove(Vector2D effectiveDelta)
        {
            // OfType skips selected items that are not Element, so those items stay where they
            // are.
            foreach (var element in SelectionService.Selection.OfType<Element>())
            {
                element.Move(effectiveDelta);
            }
        }
    }
}
