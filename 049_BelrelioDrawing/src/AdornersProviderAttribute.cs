/*
 * A class attribute that names a dispatch type for IAdornersProvider. The type goes to the
 * TypeDispatchAttribute base, and InterfaceType reports that interface.
 */
using System;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AdornersProviderAttribute : TypeDispatchAttribute
	{
		public AdornersProviderAttribute(Type dispatchType) : base(dispatchType)
		{
		}

		public override Type InterfaceType
		{
			get { return typeof(IAdornersProvider); }
		}
	}
}
