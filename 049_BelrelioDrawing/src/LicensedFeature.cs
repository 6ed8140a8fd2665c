/*
 * Empty base class that only derived types can construct, through its protected constructor.
 */
namespace Belrelio.Drawing
{
    public class LicensedFeature
    {
        protected LicensedFeature() { }
    }
}
