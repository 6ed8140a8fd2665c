/*
 * Grants every licensed feature to users who are not on trial, and refuses every one to a trial
 * user after showing the save-disabled message. The feature argument itself is never inspected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio.SaaS;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// A trial user may not use a licensed feature: the notice is shown and the check fails.
    /// </summary>
    public class LicenseProvider : ILicenseProvider
    {
        public LicenseProvider(IContainer container)
        {
            Container = container;
        }

        public IContainer Container { get; }

        public async Task<bool> CheckLicenseAndShowPurchaseDialog(LicensedFeature feature)
        {
            if (Container.Resolve<UserModel>().IsTrial)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(LocalizationService.Current["License_SaveDisabled"]);
                return false;
            }
            return true;
        }

        public async Task<bool> CheckLicenses(IEnumerable<LicensedFeature> features)
        {
            foreach (var feature in features)
            {
                // Stops at the first refusal, so a trial user sees the message once; an empty
                // feature list returns true.
                if (!await CheckLicenseAndShowPurchaseDialog(feature))
                    return false;
            }
            return true;
        }
    }
}
