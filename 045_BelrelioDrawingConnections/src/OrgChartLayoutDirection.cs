/*
 * Four directions in which an org chart can grow from its root.
 */
namespace Belrelio.Drawing.Connections
{
    public enum OrgChartLayoutDirection
    {
        Top,
        Left,
        Bottom,
        Right
    }
}
