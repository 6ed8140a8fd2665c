/*
 * User control that keeps a rich text box, a Xaml string property and a TextSelection object in
 * step. Incoming Xaml is pushed into the box, and the box's markup is copied back to Xaml when the
 * control loses focus. Selection changes in the box are mirrored into TextSelection. Edits to
 * TextSelection's bold, italic, font family and size are applied to the box's selection, and the
 * internalChange flag stops the mirroring from echoing back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Belrelio.Drawing
{
    public partial class RichTextEditor : UserControl
    {
        public RichTextEditor()
        {
            this.InitializeComponent();
            // TextSelection already exists from its field initializer, so it can be subscribed
            // here.
            this.TextSelection.PropertyChanged += TextSelection_PropertyChanged;
        }

        public string Xaml
        {
            get { return (string)GetValue(XamlProperty); }
            set { SetValue(XamlProperty, value); }
        }

        public static readonly DependencyProperty XamlProperty =
            DependencyProperty.Register("Xaml", typeof(string), typeof(RichTextEditor), new PropertyMetadata(OnXamlChanged));

        /// <summary>
        /// The static callback forwards to the virtual instance method, so subclasses can override
        /// the reaction.
        /// </summary>
        private static void OnXamlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rt = d as RichTextEditor;
            rt.OnXamlChanged((string)e.NewValue, (string)e.OldValue);
        }

        protected virtual void OnXamlChanged(string newValue, string oldValue)
        {
            // Null, empty or whitespace Xaml is ignored, so clearing the property leaves the box
            // content unchanged.
            if(!string.IsNullOrWhiteSpace(newValue))
            {
                richTextBox.Xaml = newValue;
            }
        }


        private TextSelection textSelection = new TextSelection();
        public TextSelection TextSelection
        {
            get
            {
                return textSelection;
            }
        }

        /// <summary>
        /// True only while UpdateSelection writes TextSelection, so the PropertyChanged events that
        /// causes are not applied back to the box.
        /// </summary>
        private bool internalChange;

        private void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdateSelection();
        }

        /// <summary>
        /// A weight not equal to Bold makes IsBold false, and a style not equal to Italic makes
        /// IsItalic false. A family value that is not a FontFamily gives an empty family name. A
        /// size that is not a double leaves FontSize unchanged.
        /// </summary>
        private void UpdateSelection()
        {
            internalChange = true;
            object fontWeight = richTextBox.Selection.GetPropertyValue(TextElement.FontWeightProperty);
            object fontStyleValue = richTextBox.Selection.GetPropertyValue(TextElement.FontStyleProperty);
            object fontFamilyValue = richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
            object fontSizeValue = richTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty);
            string fontFamilyStringValue = (fontFamilyValue is FontFamily) ? ((FontFamily) fontFamilyValue).Source : string.Empty;
            TextSelection.IsBold = fontWeight.Equals(FontWeights.Bold);
            TextSelection.IsItalic = fontStyleValue.Equals(FontStyles.Italic);
            TextSelection.FontFamily = fontFamilyStringValue;
            if (fontSizeValue is double)
                TextSelection.FontSize = (double) fontSizeValue;
            internalChange = false;
        }

        private void TextSelection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(!internalChange)
            {
                // Only the named property is applied; other names change nothing but still refocus
                // the box.
                switch(e.PropertyName)
                {
                    case "IsBold":
                        var fontWeightValue = TextSelection.IsBold ? FontWeights.Bold : FontWeights.Normal;
                        richTextBox.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, fontWeightValue);
                        break;
                    case "IsItalic":
                        var fontStyleValue = TextSelection.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                        richTextBox.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, fontStyleValue);
                        break;
                    case "FontFamily":
                        richTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, new FontFamily(TextSelection.FontFamily));
                        break;
                    case "FontSize":
                        richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, TextSelection.FontSize);
                        break;
                }
                // Focus returns to the text box after the formatting change.
                richTextBox.Focus();
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // This write fires OnXamlChanged when the markup differs from the stored value, which
            // assigns the same markup to the box again.
            Xaml = richTextBox.Xaml;
            base.OnLostFocus(e);
        }
    }
}
