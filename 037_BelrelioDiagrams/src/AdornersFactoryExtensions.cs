/*
 * Extension that resolves the IAdornersFactory registered for the element from the container and
 * appends the connect adorner group it creates.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
	{
	public static class AdornersFactoryExtensions
		{
		public static void AddConnectAdornerGroupFromFactory(this IList<Adorner> adorners, IContainer container, IDrawingElement element, string triggers = "")
			{
			var adorner = container.Resolve<IAdornersFactory>( element ).CreateConnectAdornerGroup( element, triggers );
			adorners.Add( adorner );
			}
		}
}
