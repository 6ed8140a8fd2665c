/*
 * Fits the generic file model to designer documents. Save and Save As first run license checks,
 * which may show a purchase dialog. New document models are built on the parent model's container.
 */
using System;
using System.Threading.Tasks;
using Belrelio.Drawing;
using Belrelio;
using Belrelio.Drawing.UI;
using Belrelio.Animations.Render;

namespace Belrelio.Animations.UI
{
    public class DesignerFileModel:FileModelBase<DesignerModel,DocumentModel,Document>
    {
        public DesignerFileModel(IContainer container, DesignerModel parentModel)
            : base(container, parentModel)
        {
        }

        protected override async Task<bool> CheckSaveLicense()
        {
            // The license check's boolean is returned unchanged; the base class decides what a
            // false result means for saving.
            return await LicenseProvider.CheckLicenseAndShowPurchaseDialog((LicensedFeature)DesignerLicensedFeature.Save);
        }

        protected override async Task<bool> CheckSaveAsLicense()
        {
            return await LicenseProvider.CheckLicenseAndShowPurchaseDialog((LicensedFeature)DesignerLicensedFeature.SaveAs);
        }

        protected override async Task OnAfterOpen(Document document, IFileOpenFilter<Document> filter, bool useAsTemplate)
        {
        }

        protected override Task OnAfterSave(DocumentModel model)
        {
            // Returns an already completed task because there is no work to do after a save.
            return Task.FromResult(0);
        }

        protected override DocumentModel CreateNewDocumentModel(Document document, string name)
        {
            // Uses the parent model's container, so the document model resolves services from the
            // same container as the designer.
            return new DocumentModel(ParentModel.Container, document, name);
        }
    }
}
