/*
 * Checks licensed features, either one at a time with a purchase dialog or several at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface ILicenseProvider
{
    Task<bool> CheckLicenseAndShowPurchaseDialog(LicensedFeature feature);
    Task<bool> CheckLicenses(IEnumerable<LicensedFeature> features);
}
