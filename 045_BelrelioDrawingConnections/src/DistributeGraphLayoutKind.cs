/*
 * Internal distribution modes: four horizontal and four vertical variants (edge, opposite edge,
 * center, jag).
 */
namespace Belrelio.Drawing.Connections
{
    internal enum DistributeGraphLayoutKind
    {
        HorizontalLeft,
        HorizontalRight,
        HorizontalCenter,
        HorizontalJag,
        VerticalTop,
        VerticalBottom,
        VerticalCenter,
        VerticalJag
    }
}
