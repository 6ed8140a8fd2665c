// Stand-in for the Silverlight-only RichTextBox.Xaml property: the whole document of a WPF RichTextBox read and
// written as XAML (a Section of paragraphs).
using System.IO;
using System.Text;
using System.Windows.Documents;

namespace System.Windows.Controls
{
    public static class RichTextBoxExtensions
    {
        extension(RichTextBox richTextBox)
        {
            public string Xaml
            {
                get
                {
                    var range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                    using (var stream = new MemoryStream())
                    {
                        range.Save(stream, DataFormats.Xaml);
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
                set
                {
                    var range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(value ?? string.Empty)))
                    {
                        range.Load(stream, DataFormats.Xaml);
                    }
                }
            }
        }
    }
}
