/*
 * Sets up the designer form for this app. It supplies the app's own environment and hides the
 * panel's style button once the activity is created. It also builds a blank one-page drawing whose
 * paper size, units and grid spacing all follow one culture test shared by the helper methods.
 */
using System;
using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Belrelio.Diagrams;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Content;
using Com.Vending.Billing;
using Android.Webkit;
using Android.Content.PM;
using Xamarin.InAppBilling;

namespace VectorArtStudio
{
    public class ArtDesignerForm : DesignerForm
    {
        protected override GrapholiteEnvironment CreateGrapholiteEnvironment(DesignerForm form)
        {
            return new ArtEnvironment(this);
        }

        public override void OnActivityCreate(Bundle savedInstanceState)
        {
            base.OnActivityCreate(savedInstanceState);
            (Panel.View as PanelView).ShowStyleButton = ViewStates.Gone;
        }
        
        bool IsMetric()
        {
            // The name is lowercased so that "en-US" and "en-us" compare equal against the
            // lowercase literals below.
            string name = System.Globalization.CultureInfo.CurrentCulture.Name.ToLower();
            // Only US, UK and Canadian English count as non-metric. For example, "en-US" gives
            // inches, US Letter and a 0.25 inch grid, while "fr-FR" gives centimeters, A4 and a 5
            // mm grid.
            return name != "en-us" && name != "en-gb" && name != "en-ca";
        }

        MeasureUnit GetUnits()
        {
            if (IsMetric())
                return MeasureUnit.Centimeter;
            return MeasureUnit.Inch;
        }

        PaperSize GetPaperSize()
        {
            if (IsMetric())
                return PaperSize.A4;
            return PaperSize.USLetter;
        }

        double GetGridStep()
        {
            // Both grid steps are converted into the default unit, so the page receives one
            // consistent unit whichever branch runs.
            if (IsMetric())
                return MeasureUnit.Millimeter.ConvertTo(MeasureUnit.DefaultUnit, 5);
            return MeasureUnit.Inch.ConvertTo(MeasureUnit.DefaultUnit, 0.25);
        }

        public override void CreateBlank()
        {
            Document Document = new Document() { DocumentType = new SimpleDrawingDocumentType() };
            Document.Pages.Add(new Page() { DynamicGrid = true, ShowGrid = true,
                SnapToGrid = true, PaperSize = GetPaperSize(), GridSpacing = GetGridStep(),
                DrawingMeasureUnit=GetUnits(), LayoutAutoUpdate = false });
            OpenDocument("Blank", "Blank", Document, "");
        }
    }
}
