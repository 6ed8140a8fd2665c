/*
 * Describes a line dash pattern as an array of alternating dash and gap lengths, where a null or
 * empty array means a solid line. Equality compares the arrays element by element, and the hash
 * uses only the first length, which stays consistent with that equality. The private PatternXXX
 * helpers build the repeating arrays used for the named patterns and for the LinePatterns set,
 * which is built the first time it is read.
 */
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing;

[StoredClass("LinePattern")]
[Serializer(typeof(LinePatternSerializer))]
public class LinePattern
{
    /// <summary>
    /// The array is kept as given, not copied, so callers should not change it afterwards. Create
    /// passes a fresh array from ToArray.
    /// </summary>
    public LinePattern(params double[] dashArray)
    {
        this.dashArray = dashArray;
    }
    /// <summary>
    /// Returns null for Solid.
    /// </summary>
    public IReadOnlyList<double> DashWidths
    {
        get { return dashArray; }
    }
    /// <summary>
    /// Two null arrays count as equal, and a null array is never equal to a non-null one.
    /// </summary>
    private bool ArrayCompare(double[] a1, double[] a2)
    {
        if (a1 == null && a2 == null)
        {
            return true;
        }
        if (a1 == null || a2 == null)
        {
            return false;
        }
        if (a1.Length != a2.Length)
        {
            return false;
        }
        for (int i = 0; i < a1.Length; i++)
        {
            if (a1[i] != a2[i])
            {
                return false;
            }
        }
        return true;
    }
    public bool IsSolid
    {
        get { return dashArray == null || dashArray.Length == 0; }
    }
    public override bool Equals(object obj)
    {
        LinePattern pattern = obj as LinePattern;
        if (pattern == null)
        {
            return false;
        }
        return ArrayCompare(dashArray, pattern.dashArray);
    }
    /// <summary>
    /// Equal arrays share their first element, so equal patterns hash alike. Dash {10,5} and
    /// DashDot {10,5,2,5} share a hash without being equal.
    /// </summary>
    public override int GetHashCode()
    {
        if (IsSolid)
        {
            return 0;
        }
        else
        {
            return dashArray[0].GetHashCode();
        }
    }
    public static LinePattern Create(IEnumerable<double> dashPattern)
    {
        return new LinePattern(dashPattern.ToArray());
    }
#pragma warning disable 1591
    /// <summary>
    /// A null literal binds to the params array itself, so Solid stores a null array rather than an
    /// array holding no values.
    /// </summary>
    public static readonly LinePattern Solid = new LinePattern(null);
    public static readonly LinePattern Dash = Pattern1(10, 5);
    public static readonly LinePattern LongDash = Pattern1(20, 5);
    public static readonly LinePattern DashDot = Pattern12(10, 5, 2);
    public static readonly LinePattern Dot = Pattern1(2, 5);
    public static readonly LinePattern DashDotDot = Pattern122(10, 5, 2);
    public static readonly LinePattern DashDashDot = Pattern112(10, 5, 2);
    /// <summary>
    /// Each helper repeats one gap s after every dash. For example, Pattern12(10,5,2) gives
    /// {10,5,2,5}, and Pattern1232(12,3,5,2) gives {12,3,5,3,2,3,5,3}.
    /// </summary>
    private static LinePattern Pattern1(double l, double s) => new LinePattern(new double[] { l, s });
    private static LinePattern Pattern12(double l, double s, double l2) => new LinePattern(new double[] { l, s, l2, s });
    private static LinePattern Pattern122(double l, double s, double l2) => new LinePattern(new double[] { l, s, l2, s, l2, s });
    private static LinePattern Pattern112(double l, double s, double l2) => new LinePattern(new double[] { l, s, l, s, l2, s });
    private static LinePattern Pattern1222(double l, double s, double l2) => new LinePattern(new double[] { l, s, l2, s, l2, s, l2, s });
    private static LinePattern Pattern1232(double l, double s, double l2, double l3) => new LinePattern(new double[] { l, s, l2, s, l3, s,l2,s });
    private static ReadOnlyCollection<LinePattern> linePatterns;
    /// <summary>
    /// Only the first four entries are the static instances. The rest are new objects that may
    /// still Equal a named pattern, as Pattern122(10,5,2) equals DashDotDot.
    /// </summary>
    public static IReadOnlyList<LinePattern> LinePatterns
    {
        get
        {
            if (linePatterns == null)
            {
                linePatterns = new ReadOnlyCollection<LinePattern>(

                    new LinePattern[]
                    {
                        Solid,Dash,Dot,DashDot,
                        Pattern122(10,5,2),Pattern1222(10,5,2),Pattern112(10,5,2),
                        Pattern1(5,3),Pattern1(2,3),
                        Pattern12(5,2,2),Pattern112(5,2,2),Pattern122(5,2,2),Pattern1222(5,2,2),
                        Pattern1(12,3),
                        Pattern12(12,3,2),Pattern112(12,3,2),Pattern122(12,3,2),Pattern1222(12,3,2),
                        Pattern12(12,3,5),Pattern112(12,3,5),Pattern122(12,3,5),Pattern1222(12,3,5),Pattern1232(12,3,5,2),
                        Pattern1(20,10),Pattern1(2,10),Pattern12(20,5,2),Pattern112(20,5,2),Pattern122(20,5,2),Pattern1222(20,5,2),
                        Pattern12(20,5,10),Pattern112(20,5,10),Pattern122(20,5,10),Pattern1222(20,5,10),Pattern1232(20,5,10,2),
                        Pattern1(40,10),Pattern12(40,10,2),Pattern122(40,10,2),Pattern12(40,10,20),Pattern122(40,10,20),
                        Pattern1(3,3)
                    });
            }
            return linePatterns;
        }
    }
    private readonly double[] dashArray;
#pragma warning restore 1591
}
