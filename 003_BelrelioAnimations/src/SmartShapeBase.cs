/*
 * Sends every derived shape to the visitor overload chosen at compile time for SmartShapeBase.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public abstract class SmartShapeBase : PathShapeBase
    {
        public override R Accept<R, A>(IElementVisitor<R, A> visitor, A arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
