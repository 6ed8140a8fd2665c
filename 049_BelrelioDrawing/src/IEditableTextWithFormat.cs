/*
 * Editable text that also exposes its text format for reading and writing.
 */
namespace Belrelio.Drawing;

public interface IEditableTextWithFormat : IEditableText
{
    TextFormat TextFormat { get; set; }
}
