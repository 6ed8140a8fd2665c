using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
{
	/// <summary>
	/// Provides design time behaviour for <see cref="ChevronGroupPart"/> element
	/// </summary>
	[DesignTimeBehaviour (typeof (ChevronGroupPart))]
	public class ChevronGroupPartDesignTimeBehaviour : DesignTimeBehaviour<ChevronGroupPart>
	{
		/// <summary>
		/// Any single part of a group can be removed from the designer, with no check on how many
		/// parts are left.
		/// </summary>
		public override bool CanBeDeleted (ChevronGroupPart element)
		{
			return true;
		}
	}
}
