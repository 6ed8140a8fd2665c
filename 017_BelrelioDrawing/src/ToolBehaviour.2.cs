namespace Belrelio.Drawing
{
	/// <summary>
	/// Gives behaviours typed access to the tool that created them.
	/// </summary>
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
