/*
 * A sealable list of TextRun items, used as the runs of a TextFormat.
 */
namespace Belrelio.Drawing
{
    public sealed class TextRunCollection : SealableCollection<TextRun>
    {
    }
}
