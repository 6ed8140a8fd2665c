/*
 * Creation tool that always starts a line-creation operation for a new T, whatever T is, instead
 * of the ordinary create operation inherited from NewToolBase.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class NewLineTool<T> : NewTool<T> where T : IDrawingElement, new()
    {
        public NewLineTool(IContainer container, Tool nextTool, System.Action<T> initialization = null)
            : base(container, nextTool, initialization)
        {
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            return new CreateLineOperation(Container, CreateNewElement());
        }
    }
}
