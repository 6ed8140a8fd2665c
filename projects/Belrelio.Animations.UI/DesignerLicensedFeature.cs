using Belrelio.Drawing;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The Animator's licensed file features; each static instance is a distinct licence key.
    /// </summary>
    public class DesignerLicensedFeature : LicensedFeature
    {
        protected DesignerLicensedFeature()
        {
        }

        public static readonly DesignerLicensedFeature Save = new DesignerLicensedFeature();
        public static readonly DesignerLicensedFeature SaveAs = new DesignerLicensedFeature();
    }
}
