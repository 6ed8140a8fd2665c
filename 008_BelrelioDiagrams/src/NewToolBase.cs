/*
 * Base for creation tools. Subclasses supply CreateNewElement, and by default each gesture places
 * that element through a create operation that receives the Shift and Ctrl state.
 */
namespace Belrelio.Diagrams
{
    public abstract class NewToolBase : SelectToolBase
    {
        public abstract Drawing.IDrawingElement CreateNewElement();
        
        public NewToolBase(IContainer container) : base(container)
        {            
        }

        protected override Drawing.Handle GetSpecialOperationHandle(Drawing.MouseData data)
        {
            return new Drawing.CreateOperation(Container, CreateNewElement(), data.ShiftPressed, data.CtrlPressed);
        }        
    }    
}
