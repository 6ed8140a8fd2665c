/*
 * Emits one JavaScript function per event, for every element of a scene and for each scene
 * timeline. Each function is named by the global ID generator from its owner and event, and the
 * supplied action visitor writes the event's actions as its body. Scene timelines are handled
 * first, then the scene is handed to the base visitor. Composites write their own functions before
 * recursing depth-first into their children.
 */
namespace Belrelio.Animations.Render
{
    class EventsVisitor : ElementVisitor<object, object>
    {
        ScriptContext context;
        ScriptBuilder script;
        IElementActionVisitor actionVisitor;

        public EventsVisitor(ScriptContext context, IElementActionVisitor actionVisitor)
        {
            this.context = context;
            this.script = context.Script;
            this.actionVisitor = actionVisitor;
        }

        public override object VisitElement(Element element, object arg)
        {
            this.WriteSelfActions(element);
            return null;
        }

        public override object VisitComposite(CompositeElement composite, object arg)
        {
            this.WriteSelfActions(composite);

            foreach (var e in composite.Elements)
            {
                e.Accept(this, arg);
            }

            return null;
        }

        private void WriteSelfActions(ISupportEvents element)
        {
            // An event with no actions still produces an empty function.
            foreach (var evt in element.Events)
            {
                // The id is requested with an empty name and the event as an extra argument.
                var path = context.GlobalContext.IDGenerator.GetId(element, "", evt.Event);

                script += "function " + path + "() {";
                // script++ and script-- bracket the action output inside the function braces.
                script++;
                foreach (var action in evt.Actions)
                {
                    action.Visit(actionVisitor);
                }
                script--;
                script += "}";
            }
        }

        public override object Visit(Scene scene, object arg)
        {
            this.WriteTimelineActions(scene);
            return base.Visit(scene, arg);
        }

        private void WriteTimelineActions(Scene scene)
        {
            foreach (var timeline in scene.Timelines)
            {
                WriteSelfActions(timeline);
            }
        }
    }
}
