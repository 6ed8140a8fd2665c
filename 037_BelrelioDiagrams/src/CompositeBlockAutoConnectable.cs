/*
 * Builds the link used when a CompositeBlock is auto-connected: a new Connection whose end cap is
 * Arrow4.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	/// <summary>Автоконнектор для <see cref="CompositeBlock" /> </summary>
	[AutoConnectable(typeof(CompositeBlock))]
	public class CompositeBlockAutoConnectable : AutoConnectable<CompositeBlock>
	{
		/// <inheritdoc/>
		public override IConnection CreateConnection(CompositeBlock element)
		{
			return new Connection()
			{
				EndCap = LineCap.Arrow4
			};
		}
	}
}
