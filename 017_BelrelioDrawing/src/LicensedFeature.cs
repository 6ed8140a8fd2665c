/*
 * Base class whose protected constructor lets only subclasses create instances.
 */
namespace Belrelio.Drawing
{
	public class LicensedFeature
	{
		protected LicensedFeature()
		{
		}
	}
}
