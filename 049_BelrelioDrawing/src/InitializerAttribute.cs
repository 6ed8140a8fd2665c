/*
 * A class attribute that names a dispatch type for IInitializer. The base receives the type, and
 * InterfaceType reports that interface.
 */
using System;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[AttributeUsage(AttributeTargets.Class)]
	public class InitializerAttribute : TypeDispatchAttribute
	{
		public InitializerAttribute(Type dispatchType) : base(dispatchType)
		{
		}

		public override Type InterfaceType
		{
			get { return typeof(IInitializer); }
		}
	}
}
