using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.ToolBoxBuilders
{
	/// <summary>
	/// Defines a base class for chevron toolbox builders
	/// </summary>
	public abstract class ChevronToolboxBuilderBase : ToolboxBuilderBase
	{
		/// <summary>
		/// All chevron builders share this group, so their items appear together and only the
		/// category and priority differ.
		/// </summary>
		protected override string GetGroupName ()
		{
			return "Chevrons";
		}

		protected override string GetCategoryName ()
		{
			return "Chevron diagrams";
		}

		public override int Priority
		{
			// Subclasses add their offset to this value, so it sets the base position of every
			// chevron category.
			get { return 10500; }
		}
	}
}
