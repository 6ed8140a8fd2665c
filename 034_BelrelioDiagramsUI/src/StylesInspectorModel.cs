/*
 * Drives the styles pane. The pane follows whichever document model is current in the UI and
 * mirrors that document's theme into Theme. Moving between documents moves the document
 * PropertyChanged subscription, so only the current document's theme changes are followed.
 * Commands add, edit, apply and remove styles in the theme, and load or save the whole theme
 * through the container's SerializationService. Changes to Theme or Style call UpdateCommands, and
 * each command has a matching IsEnabled method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Belrelio;
using System.Windows.Controls;
using Belrelio.Drawing;
using System.IO;

namespace Belrelio.Diagrams.UI
{
    public class ThemeStylesConverter : ValueConverter<IEnumerable<ElementStyle>, IEnumerable<ElementStyle>>
    {
        public override IEnumerable<ElementStyle> Convert(IEnumerable<ElementStyle> value)
        {
            // Materializes the first Take styles into a list; with Take left at its default of 0
            // the result is empty.
            return value.Take(Take).ToList();
        }

        public int Take { get; set; }
    }

    public class StylesInspectorModel : NavigationModel
    {
        public class Link : ModelLink<StylesInspectorModel>
        {
        }

        public StylesInspectorModel(IContainer container)
            : base(container)
        {
            Title = LocalizationManager.GetString("Models", "Styles", "Styles");
            // CurrentModel may be a model other than a document, in which case the cast gives null
            // and the pane shows no theme.
            DocumentModel = UI.CurrentModel as DocumentModel;
            (UI as INotifyPropertyChanged).PropertyChanged += UI_PropertyChanged;
        }

        void UI_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentModel")
            {
                DocumentModel = UI.CurrentModel as DocumentModel;
            }
        }

        public override bool Match(ModelLink link)
        {
            return link is Link;
        }

        private DocumentModel documentModel;
        public DocumentModel DocumentModel 
        {
            get
            {
                return documentModel;
            }
            // Unhooks the old document before hooking the new one, so events from a document that
            // is no longer current are not handled. A null model clears Theme.
            private set
            {
                if (documentModel != value)
                {
                    if (documentModel != null)
                    {
                        documentModel.Document.PropertyChanged -= document_PropertyChanged;
                    }
                    documentModel = value;
                    if (documentModel != null)
                    {
                        documentModel.Document.PropertyChanged += document_PropertyChanged;
                        Theme = DocumentModel.Document.Theme;
                    }
                    else
                    {
                        Theme = null;
                    }
                    RaisePropertyChanged("DocumentModel");
                }
            }
        }

        void document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps Theme in step when the current document's theme is replaced, for example by
            // LoadTheme.
            if (e.PropertyName == "Theme")
            {
                Theme = DocumentModel.Document.Theme;
            }
        }

        private DocumentTheme theme;
        public DocumentTheme Theme
        {
            get
            {
                return theme;
            }
            // UpdateCommands runs after the notification so enabled states reflect the new theme;
            // the same holds for the Style setter.
            private set
            {
                if (theme != value)
                {
                    theme = value;
                    RaisePropertyChanged("Theme");
                    UpdateCommands();
                }
            }
        }

        private ElementStyle style;
        public ElementStyle Style 
        { 
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;
                    RaisePropertyChanged("Style");
                    UpdateCommands();
                }
            }
        }

        [Command]
        public void ApplyStyle()
        {
            if (DocumentModel != null && Style != null)
            {
                DocumentModel.ApplyStyle(Style);
            }
        }

        public bool ApplyStyleIsEnabled()
        {
            return DocumentModel != null && Style != null;
        }
        
        [Command]
        public void AddStyle()
        {
            if (Theme != null)
            {
                // The prompt starts with a localized default name. The callback runs once the
                // dialog closes and reads Theme at that time, not when the command started.
                UI.ShowModal<InputStringModel>(new InputStringModel.Link()
                {
                    Input = LocalizationManager.GetString("Dialogs", "AddStyleDefault", "New style"),
                    Title = LocalizationManager.GetString("Dialogs", "AddStyleHeader", "Style editor"),
                    Promt = LocalizationManager.GetString("Dialogs", "AddStyleCaption", "New style name:")
                }).Do((result) =>
                {
                    if (!result.Canceled)
                    {
                        // New styles start as black stroke and text on a white fill with a
                        // transparent text background. The style is then added, selected and
                        // opened in the style editor.
                        var newStyle = new ElementStyle()
                        {
                            Name = result.Input,
                            Stroke = FillPattern.Black,
                            Fill = FillPattern.White,
                            TextBackground = FillPattern.Transparent,
                            TextFill = FillPattern.Black
                        };
                        Theme.Styles.Add(newStyle);
                        Style = newStyle;
                        EditStyle();
                    }
                });
            }
        }

        public bool AddStyleIsEnabled()
        {
            return Theme != null;
        }

        [Command]
        public void RemoveStyle()
        {
            // Removes the selected style from the theme's list and clears the selection, which
            // also refreshes the command states.
            Theme.Styles.Remove(Style);
            Style = null;
        }

        public bool RemoveStyleIsEnabled()
        {
            return DocumentModel != null && Style != null;
        }
        
        [Command]
        public void EditStyle()
        {
            if (DocumentModel != null && Style != null)
            {
                DocumentModel.EditStyle(Style);
            }
        }

        public bool EditStyleIsEnabled()
        {
            return DocumentModel != null && Style != null;
        }

        [Command]
        public void LoadTheme()
        {
            // The filter limits the dialog to the theme file extension; ShowDialog's nullable
            // result is read with Value.
            var dlg = new OpenFileDialog();
            dlg.Filter = "Grapholite theme files|*.grltheme";
            if (dlg.ShowDialog().Value)
            {
                try
                {
                    using (Stream stream = dlg.File.OpenRead())
                    {
                        // Any failure while opening, reading, casting or assigning the theme ends
                        // in the same generic message.
                        var theme = (DocumentTheme)Container.Resolve<Drawing.SerializationService>().ReadFromPackage(stream);
                        DocumentModel.Document.Theme = theme;
                    }
                }
                catch
                {
                    UI.ShowMessage("Can't open document");
                }
            }
        }

        public bool LoadThemeIsEnabled()
        {
            return DocumentModel != null;
        }

        [Command]
        public void SaveTheme()
        {
            var dlg = new SaveFileDialog();
            dlg.DefaultExt = "grltheme";
            dlg.Filter = "Grapholite theme files|*.grltheme";
            if (dlg.ShowDialog().Value)
            {
                // The chosen file is written with the current Theme, and the using block closes
                // the stream afterwards.
                Stream stream = dlg.OpenFile();
                using (stream)
                {
                    Container.Resolve<Drawing.SerializationService>().WriteToPackage(Theme, stream);
                }
            }
        }

        public bool SaveThemeIsEnabled()
        {
            return Theme != null;
        }
    }

    public class StylesInspectorModelSource : ModelSource<StylesInspectorModel>
    {
    }
}
