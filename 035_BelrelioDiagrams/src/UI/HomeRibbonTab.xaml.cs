/*
 * Code-behind for the home ribbon tab, which ties gallery buttons and text boxes to the designer's
 * document model. As a gallery prepares each button, the handlers bind its command to a named
 * command on the document model, reached through ribbonTab's DataContext, and pass the gallery
 * item as the command parameter. For the style, paper size and unit galleries, the button whose
 * item matches the document's current value is shown as checked. Opening and closing the fill
 * editor wraps the edits made in between in one change-tracker operation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Belrelio.Drawing.UI;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
    {
    public partial class HomeRibbonTab : UserControl
        {
        public HomeRibbonTab ()
            {
            InitializeComponent ();
            }


        /// <summary>
        /// Enter pushes the text to the bound source at once, instead of waiting for the binding's
        /// own update trigger.
        /// </summary>
        private void ribbonText_KeyDown ( object sender, KeyEventArgs e )
            {
            if ( e.Key == Key.Enter )
                {
                TextBox ribbonText = sender as TextBox;
                ribbonText.GetBindingExpression ( TextBox.TextProperty ).UpdateSource ();
                }
            }

        private void StylesRibbonGallery_PrepareItem ( object sender, PrepareGalleryItemEventArgs e )
            {
            // The source is ribbonTab, so the path starts at its DataContext; the indexer picks
            // the ApplyStyle command out of the document model's commands.
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandProperty, "DataContext.DocumentModel.Commands[ApplyStyle]", null, ribbonTab, System.Windows.Data.BindingMode.OneWay );
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandParameterProperty, "", null, e.DataItem, System.Windows.Data.BindingMode.OneWay );
            // The converter sets the check state: the button is checked when the document's style
            // name equals this button's item. String.Equals here resolves to the object overload,
            // so it compares by value when the item is a string, and it is true when both are
            // null.
            BindingHelper.SetBinding<bool, string> ( e.Button, Divelements.SandRibbon.Button.IsCheckedProperty, "DataContext.DocumentModel.StyleNameProperty.Value", name =>
                {
                return String.Equals ( e.DataItem, name );
                }, ribbonTab );
            }
        private void PaperSizeRibbonGallery_PrepareItem ( object sender, PrepareGalleryItemEventArgs e )
            {
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandProperty, "DataContext.DocumentModel.Commands[SetPageSize]", null, ribbonTab, System.Windows.Data.BindingMode.OneWay );
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandParameterProperty, "", null, e.DataItem, System.Windows.Data.BindingMode.OneWay );
            // The document's current paper size is compared with this button's item, so only the
            // matching size shows as checked.
            BindingHelper.SetBinding<bool, PaperSize> ( e.Button, Divelements.SandRibbon.Button.IsCheckedProperty, "DataContext.DocumentModel.Page.PaperSize", paperSize =>
            {
                return paperSize.Equals ( e.DataItem );
            }, ribbonTab );
            }

        private void UnitRibbonGallery_PrepareItem ( object sender, PrepareGalleryItemEventArgs e )
            {
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandProperty, "DataContext.DocumentModel.Commands[SetPageUnit]", null, ribbonTab, System.Windows.Data.BindingMode.OneWay );
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandParameterProperty, "", null, e.DataItem, System.Windows.Data.BindingMode.OneWay );
            BindingHelper.SetBinding<bool, MeasureUnit> ( e.Button, Divelements.SandRibbon.Button.IsCheckedProperty, "DataContext.DocumentModel.Page.DrawingMeasureUnit",
                unit =>
                    {
                    return unit.Equals ( e.DataItem );
                    }, ribbonTab );
            }

        /// <summary>
        /// Closing the fill editor ends the change-tracker operation that fillEditorOpened began;
        /// the two handlers work as a pair.
        /// </summary>
        private void fillEditorClosed ( object sender, EventArgs e )
            {
            DesignerModel model = ribbonTab.DataContext as DesignerModel;
            model.DocumentModel.ChangeTracker.EndOperation ();
            }

        /// <summary>
        /// Begins a change-tracker operation so the fill edits made while the editor is open are
        /// tracked as one operation until it closes.
        /// </summary>
        private void fillEditorOpened ( object sender, EventArgs e )
            {
            DesignerModel model = ribbonTab.DataContext as DesignerModel;
            model.DocumentModel.ChangeTracker.BeginOperation ();
            }

        /// <summary>
        /// Unlike the style, paper size and unit galleries, theme buttons get only a command and a
        /// parameter; no check state is bound.
        /// </summary>
        private void ThemeRibbonGallery_PrepareItem ( object sender, PrepareGalleryItemEventArgs e )
            {
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandProperty, "DataContext.DocumentModel.Commands[ApplyTheme]", null, ribbonTab, System.Windows.Data.BindingMode.OneWay );
            BindingHelper.SetBinding ( e.Button, Divelements.SandRibbon.Button.CommandParameterProperty, "", null, e.DataItem, System.Windows.Data.BindingMode.OneWay );
            }
        }
    }
