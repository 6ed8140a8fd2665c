using Belrelio.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing.Connections
{
	/// <summary>
	/// Connect target
	/// </summary>
	public class ConnectTargetAdorner : ConnectAdornerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectTargetAdorner"/> class.
		/// </summary>
		/// <param name="container">Base container</param>
		/// <param name="element">Element owner</param>
		/// <param name="port">Border port</param>
		public ConnectTargetAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
			: base(container, element, port)
		{ }

		/// <summary>
		/// Gets control style
		/// </summary>
		/// <returns>Style</returns>
		public override Style GetControlStyle()
		{
			// Differs from the base adorner only by its style; the port given here passes straight
			// to the base.
			return AdornerStyles.ConnectTarget;
		}
	}
}
