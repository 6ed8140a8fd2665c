/*
 * Tags a class with a dispatch type and ties that tag to the picture-and-text insert interface
 * through the overridden interface type.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[System.AttributeUsage (System.AttributeTargets.Class)]
	public class InsertPictureAttribute : TypeDispatchAttribute
	{
		public InsertPictureAttribute (System.Type dispatchType)
			: base (dispatchType)
		{
		}

		public override System.Type InterfaceType
		{
			get { return typeof (IInsertPicture); }
		}
	}
}
