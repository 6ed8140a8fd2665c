/*
 * Gates licensed features on the user's trial status, resolving the user model and message dialog
 * from the injected container on each call.
 */
using Belrelio.Drawing;
using Belrelio.SaaS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belrelio.Diagrams
{
    public class LicenseProvider : ILicenseProvider
    {
        public LicenseProvider(IContainer container)
        {
            Container = container;
        }
        public IContainer Container { get; }

        public async Task<bool> CheckLicenseAndShowPurchaseDialog(LicensedFeature feature)
        {
            // The feature argument is not consulted: any trial user is shown the localized
            // message, which is awaited before returning false, while a non-trial user gets true
            // at once.
            if (Container.Resolve<UserModel>().IsTrial)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(LocalizationService.Current["License_SaveDisabled"]);
                return false;
            }
            return true;
        }

        public Task<bool> CheckLicenses(IEnumerable<LicensedFeature> features)
        {
            throw new NotImplementedException();
        }
    }
}
