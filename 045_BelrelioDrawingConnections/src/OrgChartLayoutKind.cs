/*
 * Arrangement styles for the children of an org-chart node.
 */
namespace Belrelio.Drawing.Connections
{
    public enum OrgChartLayoutKind
    {
        Parallel,
        Perpendicular,
        Ladder,
        SideBySide2Column,
        SideBySide4Column,
        Map,
        Custom
    }
}
