using Belrelio.Drawing;

namespace Belrelio.Animations
{
    /// <summary>
    /// Select tool base of the animation tools: a drag on the selection moves the selected
    /// elements freely.
    /// </summary>
    public abstract class AnimationSelectToolCore : SelectToolCore
    {
        public AnimationSelectToolCore(IContainer container) : base(container)
        {
        }

        protected sealed override Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect, MoveAsix moveAsix)
        {
            return GetMoveSelectionOperationHandle(createCopy, toSelectAction, toSelect);
        }

        protected virtual Handle GetMoveSelectionOperationHandle(bool createCopy, SelectAction toSelectAction, IDrawingElement toSelect)
        {
            return new AnimationMoveSelectionOperation(Container, createCopy, toSelectAction, toSelect);
        }
    }
}
