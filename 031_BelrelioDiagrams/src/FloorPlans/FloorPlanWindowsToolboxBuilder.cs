/*
 * Defines the floor-plan Windows toolbox category at priority 13030 (base 13000 plus 30), filled
 * by the base builder's window list.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans {
	public class FloorPlanWindowsToolboxBuilder : FloorPlanToolboxBuilderBase {
		protected override string GetCategoryCaption() {
			return Localize("Windows");
		}
		protected override string GetCategoryName() {
			return "Windows";
		}
		public override int Priority {
			get {
				return base.Priority + 30;
			}
		}
		protected override void CreateElements() {
			AddWindows();
		}
	}
}
