/*
 * Kinds of clipboard content; Drawing is an alias with the same value as Objects.
 */
namespace Belrelio.Drawing;

public enum ClipboardDataType
{
    Objects,
    Picture,
    Text,
    None,
    Unknown,
    Drawing = Objects
}
