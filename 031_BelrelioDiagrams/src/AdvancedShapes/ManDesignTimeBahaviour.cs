/*
 * Makes every Man element keep its aspect ratio by always returning true.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[DesignTimeBehaviour(typeof(Man))]
public class ManDesignTimeBahaviour : DesignTimeBehaviour<Man> {
	public override bool GetAlwaysKeepAspectRatio(Man element) {
		return true;
	}
}
