/*
 * Whether org-chart ports come from settings or by best distance.
 */
namespace Belrelio.Drawing.Connections
{
    public enum OrgChartPortConnectionStyle
    {
        FromSettings,
        BestDistance
    }
}
