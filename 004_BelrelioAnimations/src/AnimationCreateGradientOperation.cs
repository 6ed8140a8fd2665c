/*
 * Hands its container, fill editor service and fill property to the base operation, and overrides
 * the click handler with an empty body so a plain click does nothing here.
 */
using Belrelio.Drawing;

namespace Belrelio.Animations
{
    public class AnimationCreateGradientOperation : CreateGradientOperation
    {
        public AnimationCreateGradientOperation(IContainer container, FillEditorService fillService, SelectionProperty<FillPattern> fillProperty) : base(container, fillService, fillProperty)
        {
        }

        protected override void OnClick(MouseData data) { }
    }
}
