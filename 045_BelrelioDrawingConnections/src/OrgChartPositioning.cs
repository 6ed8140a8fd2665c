/*
 * Child alignment relative to the parent: near, center, or far.
 */
namespace Belrelio.Drawing.Connections
{
    public enum OrgChartPositioning
    {
        Near,
        Center,
        Far
    }
}
