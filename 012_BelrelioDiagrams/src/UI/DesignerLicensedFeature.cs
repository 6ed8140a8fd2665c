/*
 * Declares three shared feature instances, one each for save, save-as and export.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class DesignerLicensedFeature : LicensedFeature
    {
        /// <summary>
        /// Protected, so only this class and its subclasses can create instances besides the shared
        /// fields below.
        /// </summary>
        protected DesignerLicensedFeature()
        {
        }

        public static readonly DesignerLicensedFeature Save = new DesignerLicensedFeature();
        public static readonly DesignerLicensedFeature SaveAs = new DesignerLicensedFeature();
        public static readonly DesignerLicensedFeature Export = new DesignerLicensedFeature();
    }
}
