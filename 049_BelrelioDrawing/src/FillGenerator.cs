/*
 * Abstract source of fill patterns, where the caller chooses a pattern by an integer index.
 */
namespace Belrelio.Drawing;

public abstract class FillGenerator
{
    public abstract FillPattern GetFill(int index);
}
