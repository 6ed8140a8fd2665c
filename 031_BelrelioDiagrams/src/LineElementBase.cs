using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Base helper clas for visual elements with line interface
	/// </summary>
	public abstract class LineElementBase : VisualElement, ILineElement
	{
		/// <summary>
		/// Gets or sets start line points
		/// </summary>
		[AutomatedProperty]
		[UpdatesVisuals]
		[UpdateConnections]
		public Vector2D StartPoint
		{
			// Both endpoints refresh visuals and connections when changed; each defaults to a zero
			// vector.
			get { return (Vector2D)GetValue(StartPointPropertyKey); }
			set { SetValue(StartPointPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey StartPointPropertyKey = new AutomatedPropertyKey(new Vector2D());

		/// <summary>
		/// Gets or sets end line points
		/// </summary>
		[AutomatedProperty]
		[UpdatesVisuals]
		[UpdateConnections]
		public Vector2D EndPoint
		{
			get { return (Vector2D)GetValue(EndPointPropertyKey); }
			set { SetValue(EndPointPropertyKey, value); }
		}

		public static readonly AutomatedPropertyKey EndPointPropertyKey = new AutomatedPropertyKey(new Vector2D());
	}
}
