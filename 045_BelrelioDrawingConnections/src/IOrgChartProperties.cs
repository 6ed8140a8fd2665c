/*
 * Settable org-chart layout options. They cover the direction, layout kind and positioning of
 * children, the child port side and port connection style, whether ports may flip automatically or
 * parents may turn to different sides, three spacing values, and whether the node is expanded.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing.Connections
{
    [DispatchInterface(IsStateful = true)]
    public interface IOrgChartProperties
    {
        Vector2D StartJag { get; set; }
        OrgChartLayoutDirection LayoutDirection { get; set; }
        OrgChartLayoutKind Kind { get; set; }
        OrgChartPositioning Positioning { get; set; }
        /// <summary>
        /// Child port side, expressed with the same four-value type as LayoutDirection.
        /// </summary>
        OrgChartLayoutDirection ChildPort { get; set; }
        OrgChartPortConnectionStyle PortConnectionStyle { get; set; }
        bool CanAutoInvertChildPort { get; set; }
        bool TurnParentToDifferentSides { get; set; }
        double HorizontalBetweenChildren { get; set; }
        double VerticalBetweenChildren { get; set; }
        double VerticalFromParent { get; set; }
        bool IsExpanded { get; set; }
    }
}
