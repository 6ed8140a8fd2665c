using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Belrelio
{
	/// <summary>
	/// An abstract class for presenting data collections to the UI.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "Discussed")]
	public abstract class GraphicsPresenterBase : Control
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GraphicsPresenterBase"/> class.
		/// </summary>
		public GraphicsPresenterBase()
		{
		}

		/// <summary>
		/// Updates the UI in a Silverlight environment when the presentation changes.
		/// </summary>
		protected void Invalidate()
		{
			// Several changes before the next layout pass cost only one InvalidateArrange and one
			// rebuild.
			if (invalid == false)
			{
				invalid = true;
				this.InvalidateArrange();
			}
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if ( invalid )
			{
				// The rebuild runs inside the arrange pass so it happens at most once per layout.
				ReBuild();
				invalid = false;
			}

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Called when the presenter needs to rebuild the geometries cached inside
		/// the Drawing or Geometry object.
		/// </summary>
		public abstract void ReBuild();

		/// <summary>
		/// The mark indicates that the geometry cache needs to be updated.
		/// </summary>
		private bool invalid = true;

	}
}
