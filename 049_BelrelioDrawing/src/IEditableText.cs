/*
 * An element whose plain text can be read and replaced.
 */
namespace Belrelio.Drawing;

public interface IEditableText
{
    string Text { get; set; }
}
