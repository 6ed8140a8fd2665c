using System;

using Belrelio.Dispatch;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Marks adorners factory for the given element type
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class AdornersFactoryAttribute : TypeDispatchAttribute
		{
		public AdornersFactoryAttribute( Type dispatchType )
			: base( dispatchType )
			{
			}

		public override Type InterfaceType
			{
			// Every type marked with this attribute is dispatched as an IAdornersFactory for the
			// given element type.
			get { return typeof( IAdornersFactory ); }
			}
		}
}
