/*
 * Lets the user pick an element style from a list in a flyout and writes the chosen style's name
 * into the document model. When the flyout opens, the list is set to the current style under a
 * guard flag, so only a user's pick updates the model and closes the flyout.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;

namespace Belrelio.Diagrams;

public partial class StylePickerControl : UserControl
{
    #region Public Constructors

    /// <summary>
    /// Create instance of <see cref="StylePickerControl"/>.
    /// </summary>
    public StylePickerControl()
    {
        InitializeComponent();
        actionButton.Flyout.Opened += Flyout_Opened;
    }

    #endregion Public Constructors

    /// <summary>
    /// Designer model.
    /// </summary>
    public Belrelio.Diagrams.UI.DesignerModel Model
    {
        // Throws if the DataContext is not a DesignerModel.
        get => DataContext as Diagrams.UI.DesignerModel ?? throw new Exception();
    }
    private bool _initialization = false;

    private void StylesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

        // Setting SelectedItem in Flyout_Opened also raises this event, and without the guard it
        // would write the name back and hide the flyout as it opens.
        if (!_initialization)
        {
            if (stylesListBox.SelectedItem is ElementStyle style)
            {

                Model.DocumentModel.StyleNameProperty.Value = style.Name;
                actionButton.Flyout?.Hide();
                e.Handled = true;
            }
        }
    }

    private void Flyout_Opened(object sender, EventArgs e)
    {
        _initialization = true;

        if(stylesListBox is not null)
        {
            if(Model.DocumentModel is not null)
            {
                string styleName = Model.DocumentModel.StyleNameProperty.Value;
                var style = Model.DocumentModel.Theme.GetStyle(styleName);
                // If the theme has no style with this name, the list keeps its previous selection.
                if(style is not null)
                {
                    stylesListBox.SelectedItem = style;
                }
            }
        }

        _initialization = false;
    }
}
