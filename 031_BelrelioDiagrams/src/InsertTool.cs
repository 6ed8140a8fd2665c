/*
 * Creation tool whose new elements come from a factory delegate assigned to CreateItem. Each
 * gesture builds an element, applies defaults when an IDefaultValuesService is registered, and
 * starts a line-creation operation for ILineElement or an ordinary create operation otherwise.
 * When an operation ends, nextTool is activated.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams
{
    public class InsertTool : NewToolBase
    {
        private Belrelio.Drawing.Tool nextTool;
        private Func<IDrawingElement> createItem;

        public InsertTool(IContainer container, Tool nextTool) : base(container)
        {
            this.nextTool = nextTool;
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            // This element decides the operation type; the non-line branch calls CreateNewElement
            // again, so the factory runs twice there and the first element is not used.
            var element = CreateNewElement();
            if (element is ILineElement)
            {
                return new CreateLineOperation(Container, element);
            }
            else
                return new CreateOperation(Container, CreateNewElement(), data.ShiftPressed, data.CtrlPressed);
        }

        /// <summary>
        /// CreateItem must be set before use; unlike NewTool, no IInitializer step runs here.
        /// </summary>
        public override IDrawingElement CreateNewElement()
        {
            var element = this.CreateItem();
            // The defaults service is optional; without one the element keeps whatever the factory
            // gave it.
            var defaultsService = this.Container.ResolveOptional<IDefaultValuesService>();
            if (defaultsService != null)
                defaultsService.SetDefaultValuesTo(element);
            return element;
        }

        public Func<IDrawingElement> CreateItem
        {
            get => createItem;
            set
            {
                if (createItem != value)
                {
                    createItem = value;
                    RaisePropertyChanged(nameof(CreateItem));
                }
            }
        }

        protected override void OnEndOperation(MouseData data)
        {
            base.OnEndOperation(data);
            // After base handling completes, the follow-up tool, if any, is activated.
            if (nextTool != null)
                nextTool.IsActive = true;

        }
    }
}
