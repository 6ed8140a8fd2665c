/*
 * Creates elements from a factory the caller supplies. Each gesture builds an element, fills it
 * from the optional default-values service and hands it to a line or box creation operation. When
 * the operation ends, the follow-up tool is activated.
 */
using System;

namespace Belrelio.Diagrams
{
    public class InsertTool : NewToolBase
    {
        public InsertTool(IContainer container, Drawing.Tool nextTool) : base(container)
        {
            this.nextTool = nextTool;
        }

        
        private Drawing.Tool nextTool;
        private Func<Drawing.IDrawingElement> createItem;

        protected override Drawing.Handle GetSpecialOperationHandle(Drawing.MouseData data)
        {
            var element = CreateNewElement();
            // Line elements get the line operation. Every other element uses the generic create
            // operation with the Shift and Ctrl state.
            if (element is Drawing.ILineElement)
            {
                return new Drawing.CreateLineOperation(Container, element);
            }

            return new Drawing.CreateOperation(Container, CreateNewElement(), data.ShiftPressed, data.CtrlPressed);
        }       
        public override Drawing.IDrawingElement CreateNewElement()
        {
            // CreateItem must be set first, because invoking a null delegate throws.
            var element = CreateItem();
            var defaultValuesService = Container.ResolveOptional<Drawing.IDefaultValuesService>();
            if (defaultValuesService != null)
            {
                defaultValuesService.SetDefaultValuesTo(element);
            }
            return element;
        }

        public Func<Drawing.IDrawingElement> CreateItem { get => createItem;
            set
            {
                if(createItem != value)
                {
                    createItem = value;
                    RaisePropertyChanged(nameof(CreateItem));
                }
            }
        }

        protected override void OnEndOperation(Drawing.MouseData data)
        {
            base.OnEndOperation(data);
            // When no next tool was given, nothing is activated.
            if(nextTool!=null)
                nextTool.IsActive = true;
        }
    }
}
