/*
 * Adds two stored sizing settings for drawn line caps, Size (10) and Ratio (1), with each setter
 * calling CheckIsNotSealed before it writes.
 */
using Belrelio.Serialization;
namespace Belrelio.Drawing;
public abstract class DrawingLineCap : LineCap
{
    private double size = 10;
    /// <summary>
    /// The DefaultValue must stay equal to the field initializer, 10, so that the declared default
    /// matches the value a new cap starts with.
    /// </summary>
    [StoredProperty,System.ComponentModel.DefaultValue(10.0d)]
    public double Size
    {
        get { return size; }
        set
        {
            CheckIsNotSealed();
            if (size != value)
            {
                size = value;
            }
        }
    }
    private double ratio = 1;
    [StoredProperty,System.ComponentModel.DefaultValue(1.0d)]
    public double Ratio
    {
        get { return ratio; }
        set
        {
            CheckIsNotSealed();
            if (ratio != value)
            {
                ratio = value;
            }
        }
    }
}
