/*
 * Base for creation tools: its special operation creates an element through the abstract
 * CreateNewElement and starts a CreateOperation that receives the Shift and Ctrl state from the
 * pointer event.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public abstract class NewToolBase : SelectToolBase
    {
        public abstract IDrawingElement CreateNewElement();

        public NewToolBase(IContainer container) : base(container)
        {
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            return new CreateOperation(Container, CreateNewElement(), data.ShiftPressed, data.CtrlPressed);
        }
    }
}
