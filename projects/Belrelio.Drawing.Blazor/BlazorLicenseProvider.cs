using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    /// <summary>
    /// Licence provider registered by the demo environment, which the designer model asks for. The
    /// demo holds no licence: every licensed feature is refused.
    /// </summary>
    public class BlazorLicenseProvider : ILicenseProvider
    {
        public Task<bool> CheckLicenseAndShowPurchaseDialog(LicensedFeature feature)
        {
            return Task.FromResult(false);
        }

        public Task<bool> CheckLicenses(IEnumerable<LicensedFeature> features)
        {
            return Task.FromResult(false);
        }
    }
}
