/*
 * Base types for pointer gestures that a tool delegates to. A behaviour gets Prepare on press,
 * Move for each pointer move and End on release. It sets IsActive once the gesture really begins,
 * and the owning tool reads that flag after End to tell a drag from a click. The generic subclass
 * adds a strongly typed reference to the owning tool.
 */
namespace Belrelio.Drawing
{
    public abstract class ToolBehaviour
    {
        public abstract void Prepare(MouseData data);

        public abstract void Move(MouseData data);

        public abstract void End(MouseData data);

        /// <summary>
        /// By default cancelling runs End, so whatever End commits is committed on cancel too,
        /// unless a subclass overrides this.
        /// </summary>
        public virtual void Cancel(MouseData data)
        {
            End(data);
        }

        /// <summary>
        /// Only subclasses set this. SelectToolBase.MouseUp treats false as a click, which is why
        /// some behaviours set it without dragging.
        /// </summary>
        public bool IsActive { get; protected set; }
    }

    public abstract class ToolBehaviour<T> : ToolBehaviour
        where T : Tool
    {
        public ToolBehaviour(T tool)
        {
            this.Tool = tool;
        }

        public T Tool { get; private set; }
    }
}
