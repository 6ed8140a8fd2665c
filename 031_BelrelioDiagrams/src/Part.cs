using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides a base class for part element of diagram.
	/// </summary>
	public abstract class Part<TParent> : VisualElement where TParent : class, ICompositeDrawingElement
	{
		/// <summary>
		/// Gets a parent element.
		/// </summary>
		public new TParent Parent
		{
			// Yields null when the base parent is not a TParent.
			get { return base.Parent as TParent; }
		}
	}
}
