/*
 * Keeps a flyout list of fill sources in step with the document's fill editor service. Opening the
 * flyout copies the service's current source into the list, and picking an item writes it back and
 * closes the flyout.
 */
using Belrelio.Diagrams.UI;
using Belrelio.Drawing;
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace Belrelio.Diagrams
{
    public partial class FillEditorPane : UserControl
    {
        /// <summary>
        /// Set only while Flyout_Opened changes the selection in code, so the selection handler
        /// skips that change and does not write it back.
        /// </summary>
        bool _initialization;
        public FillEditorPane()
        {
            InitializeComponent();
            fillSourceButton.Flyout.Opened += Flyout_Opened;
        }

        private void Flyout_Opened(object? sender, EventArgs e)
        {
            _initialization = true;
            if (fillSourceListBox != null && Model.DocumentModel != null)
                fillSourceListBox.SelectedItem = Model.DocumentModel.FillEditorService.Source;
            _initialization = false;
        }

        public DesignerModel Model
        {
            get
            {
                // Throws when DataContext is not a DesignerModel, including when it is null.
                return (DataContext as DesignerModel) ?? throw new Exception();
            }
        }

        private void FillSourceListBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            if(!_initialization)
            {
                // Only applies items that are FillSource values.
                if(fillSourceListBox.SelectedItem is FillEditorService.FillSource fillSource)
                {
                    Model.DocumentModel!.FillEditorService.Source = fillSource;
                    fillSourceButton.Flyout?.Hide();
                    e.Handled = true;
                    return;
                }
            }
        }
    }
}
