using System.Collections.Generic;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Transformer for containers that also lists children, recalculates bounds and brackets a
	/// transform with start and end calls.
	/// </summary>
	public interface IContainerTransformer: ITransformer
	{
		IEnumerable<IDrawingElement> GetChildren();
		void RecalcLogicalBounds();
		void StartTransform();
		void EndTransform();
	}
}
