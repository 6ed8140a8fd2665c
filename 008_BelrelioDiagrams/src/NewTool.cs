/*
 * Tools that create a new element of type T per gesture, either as a box or as a line, and then
 * pass control to an optional next tool.
 */
namespace Belrelio.Diagrams
{
    public class NewLineTool<T> : NewTool<T> where T : Drawing.IDrawingElement, new()
    {
        public NewLineTool(IContainer container, Drawing.Tool nextTool, System.Action<T> initialization = null) : base(container, nextTool, initialization)
        {
        }

        /// <summary>
        /// Always uses the line operation. Shift and Ctrl are not passed on here.
        /// </summary>
        protected override Drawing.Handle GetSpecialOperationHandle(Drawing.MouseData data)
        {
            return new Drawing.CreateLineOperation(Container, CreateNewElement());
        }
    }

    public class NewTool<T> : NewToolBase where T : Drawing.IDrawingElement, new()
    {
        public NewTool(IContainer container, Drawing.Tool nextTool, System.Action<T> initialization = null) : base(container)
        {
            this.nextTool = nextTool;
            Initialization = initialization;
        }

        protected System.Action<T> Initialization { get; private set; }

        private readonly Drawing.Tool nextTool;

        /// <summary>
        /// Order matters. The type's initializer sets base properties, then the defaults service
        /// overrides them if one is registered. The Initialization callback runs last, so its
        /// values win.
        /// </summary>
        public override Drawing.IDrawingElement CreateNewElement()
        {
            var element = new T();
            Container.Resolve<Drawing.IInitializer>(element).InitProperties();
            var defaultValuesService = Container.ResolveOptional<Drawing.IDefaultValuesService>();
            if(defaultValuesService != null)
            {
                defaultValuesService.SetDefaultValuesTo(element);
            }
            if (Initialization != null)
            {
                Initialization(element);
            }
            return element;
        }

        protected override void OnEndOperation(Drawing.MouseData data)
        {
            base.OnEndOperation(data);
            // Hands over to the next tool after each creation. A null next tool changes nothing.
            if (nextTool != null)
                nextTool.IsActive = true;
        }
    }

}
