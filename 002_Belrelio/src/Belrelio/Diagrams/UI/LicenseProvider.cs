using System.Threading.Tasks;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.SaaS;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents the implementation of License provider for Android
	/// </summary>
	public class LicenseProvider : ILicenseProvider
	{
	    public LicenseProvider(IContainer container)
	    {
	        Container = container;
	    }

	    public IContainer Container { get; }

	    /// <summary>
	    /// Occurs when the license changes
	    /// </summary>
	    public event EventHandler LicenseChanged;

	    /// <summary>
		/// Checks if feature is licensed and shows purchase dialog
		/// </summary>
		/// <param name="feature">Licensed feature</param>
		/// <returns>True, if licensed.</returns>
		public async Task<bool> CheckLicenseAndShowPurchaseDialog(LicensedFeature feature)
		{
			// check first if feature is free
			if (await CheckLicenses(new LicensedFeature[] { feature }))
			{
					return true;
			}
			// After the purchase prompt the license is checked again, so a purchase made during
			// the prompt counts straight away.
			await ShowTrialMessage(GetProductId(feature));
			return await CheckLicenses(new LicensedFeature[] { feature });
		}
	    public static async Task ShowTrialMessage(string productId)
	    {
	    }

	    string GetProductId(Belrelio.Drawing.LicensedFeature feature)
	    {
            var AC = Container.Resolve<IApplicationConstants>();
            string productId = "";
            // Save and SaveAs share one product. A feature not listed here gets an empty product
            // id.
            if (feature == DesignerLicensedFeature.Save)
	        {
                productId = (string)AC["SaveProductId"];
            }
            else if (feature == DesignerLicensedFeature.SaveAs)
            {
                productId = (string)AC["SaveProductId"];
            }
            else if (feature == DesignerLicensedFeature.Export)
            {
                productId = (string)AC["ExportProductId"];
            }
            return productId;
	    }
	    /// <summary>
		/// Checks if feature is licensed
		/// </summary>
		/// <param name="feature">Licensed feature</param>
		/// <returns>True, if licensed.</returns>
	    bool CheckLicense(LicensedFeature feature)
	    {
	        var UM = Container.Resolve<UserModel>();
	        var user = Container.Resolve<UserModel>().CurrentUser;
			bool found = false;
			// Anonymous users never hold a license.
			if (!user.IsAnonimous)
			{
				// The feature is not consulted, so any license found unlocks every feature.
				found = UM.FindLicense() != null;
            }
			return found;
		}
        /// <summary>
        /// Checks if feature is licensed
        /// </summary>
        /// <param name="features">Licensed features</param>
        /// <returns>Task with True, if licensed.</returns>
        public Task<bool> CheckLicenses(IEnumerable<LicensedFeature> features)
	    {
	        // All features must be licensed, and the check stops at the first one that is not. An
	        // empty list counts as licensed.
	        foreach (var feature in features)
	        {
	            if (!CheckLicense(feature) )
	            {
	                return Task.FromResult(false);
	            }
	        }
	        return Task.FromResult(true);
 	    }
    }
}
