/*
 * Configures the app's drawing environment. It limits the toolbox to basic shapes and text, and
 * fills the shared constants table with the app's name, file extension, folder, feature switches
 * and billing settings. The base constants are set first, and the values here then replace any
 * that use the same keys.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Belrelio.Diagrams;

namespace VectorArtStudio
{
    public class ArtEnvironment : GrapholiteEnvironment
    {
        public ArtEnvironment(DesignerForm designerForm)
            : base(designerForm)
        { 
        }

        /// <summary>
        /// Returns false; the toolbox is filled only by the two explicit registrations in
        /// InitToolboxService.
        /// </summary>
        protected override bool RegisterAllInToolBox()
        {
            return false;
        }

        protected override void InitToolboxService(ToolboxService toolboxService)
        {
            toolboxService.Register(typeof(BasicToolBoxBuilder));
            toolboxService.Register(typeof(TextToolboxBuilder));
        }

        protected override void InitConstants(Belrelio.ApplicationConstants constants)
        {
            // The base call must come first; otherwise its defaults could overwrite the keys
            // assigned below.
            base.InitConstants(constants);
            constants["ApplicationName"] = "Vector Art Studio";
            constants["ApplicationFullName"] = "Vector Art Studio";

            constants["WebSiteName"] = "drawing-site.example";
            constants["WebSiteUrl"] = "http://drawing-site.example";
            constants["WebSupportName"] = "support@drawing-site.example";
            constants["WebSupportUrl"] = "http://drawing-site.example/contact";
            constants["PrivacyUrl"] = "http://drawing-site.example/privacy";

            constants["Copyright"] = "© 2013-2014 Example Software";
            constants["FileExtensionName"] = "Vector Art Studio Drawing";
            // This extension must match the ".vartstd" path patterns in the splash activity's
            // intent filters, or saved drawings will not open the app.
            constants["FileExtension"] = ".vartstd";
            constants["ReturnToSelect"] = true;
            constants["ShowPanelsAtStart"] = true;
            constants["CreateLiveTiles"] = false;
            constants["ShowGallery"] = false;
            
            constants["ToolboxFirstPage"] = "Common";

            constants["ShowConnectionGroup"] = false;
            constants["ShowStylePicker"] = false;

            constants["RootFolder"] = "Vector Art Studio Drawings";
            
            // Together these settings leave the app unlicensed, with saving allowed, export
            // disabled and no prompt to buy the pro version.
            constants["Licensed"] = false;

            constants["CanSave"]=true;
            constants["CanExport"] = false;
            constants["ShowBuyProDialog"] = false;

            constants["ShowWaitDialog"] = true;

            // Billing
            constants["ProductSku"] = "art_studio";
            constants["BillingKey"] = "YOUR_BILLING_PUBLIC_KEY";
        }
    }
}
