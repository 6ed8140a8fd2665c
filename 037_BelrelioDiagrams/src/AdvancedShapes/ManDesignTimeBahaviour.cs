/*
 * Makes the designer keep the width-to-height ratio of every Man shape fixed while it is resized.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	/// <summary>Отображение дизайнера <see cref="Man" /> </summary>
	[DesignTimeBehaviour(typeof(Man))]
	public class ManDesignTimeBahaviour : DesignTimeBehaviour<Man>
	{
		/// <inheritdoc/>
		public override bool GetAlwaysKeepAspectRatio(Man element)
		{
			return true;
		}
	}
}
