/*
 * Creation tool for elements of type T made with the parameterless constructor. CreateNewElement
 * runs the IInitializer resolved for the element, then the optional defaults service, then the
 * optional Initialization delegate. The delegate runs last, so its values override both earlier
 * steps. After each create operation ends, nextTool is activated.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Diagrams
{
    public class NewTool<T> : NewToolBase where T : IDrawingElement, new()
    {
        private readonly Tool nextTool;
        public NewTool(IContainer container, Tool nextTool, Action<T> initialization = null) : base(container)
        {
            this.nextTool = nextTool;
            this.Initialization = initialization;
        }

        protected Action<T> Initialization { get; private set; }

        public override IDrawingElement CreateNewElement()
        {
            var element = new T();
            // An IInitializer must be resolvable for every T used here; it sets base properties
            // before the defaults are applied.
            Container.Resolve<IInitializer>(element).InitProperties();
            var defaultsService = this.Container.ResolveOptional<IDefaultValuesService>();
            if (defaultsService != null)
                defaultsService.SetDefaultValuesTo(element);
            if (Initialization != null)
                Initialization(element);

            return element;
        }

        protected override void OnEndOperation(MouseData data)
        {
            // The base end runs first, so the creation finishes before control moves to nextTool.
            base.OnEndOperation(data);
            if (nextTool != null)
                nextTool.IsActive = true;

        }
    }
}
