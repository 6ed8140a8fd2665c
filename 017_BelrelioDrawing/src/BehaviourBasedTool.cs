/*
 * Routes a tool's mouse events to a separate behaviour object for each press. Each press asks the
 * subclass for a fresh ToolBehaviour and prepares it. Moves are forwarded to it, and release or
 * cancel finishes it and then drops it. Events that arrive with no press in progress are therefore
 * ignored.
 */
namespace Belrelio.Drawing
{
    public abstract class BehaviourBasedTool : BasicTool
    {
        protected abstract ToolBehaviour OnCreateBehaviour(MouseData data);

        public BehaviourBasedTool(IContainer container)
            : base(container)
        {
        }

        public ToolBehaviour Behaviour { get; private set; }

        public override void MouseDown(MouseData data)
        {
            this.Behaviour = this.OnCreateBehaviour(data);
            this.Behaviour.Prepare(data);
        }

        public override void MouseMove(MouseData data)
        {
            if (this.Behaviour != null)
            {
                this.Behaviour.Move(data);
            }
        }

        public override void MouseUp(MouseData data)
        {
            if (this.Behaviour != null)
            {
                this.Behaviour.End(data);
                // Cleared after End so that later moves do nothing until the next press creates a
                // new behaviour.
                Behaviour = null;
            }
        }

        public override void MouseCancel(MouseData data)
        {
            if (this.Behaviour != null)
            {
                this.Behaviour.Cancel(data);
                Behaviour = null;
            }
        }
    }
}
