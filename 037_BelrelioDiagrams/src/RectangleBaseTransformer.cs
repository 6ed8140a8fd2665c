using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides RectangleBase elements behavior
	/// </summary>
	[Transformer( typeof( RectangleBase ) )]
	public class RectangleBaseTransformer : RectangleElementTransformer<RectangleBase>
		{

		}
}
