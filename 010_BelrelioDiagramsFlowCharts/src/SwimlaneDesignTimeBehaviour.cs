/*
 * Design-time behaviour for Swimlane elements that refuses every replacement request, whatever the
 * target type.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using System;
    using Drawing;
    using Drawing.Connections;

    [DesignTimeBehaviour(typeof(Swimlane))]
    public class SwimlaneDesignTimeBehaviour : DesignTimeBehaviour<Swimlane>
    {
        public override bool CanBeReplacedWith(Swimlane element, Type type)
        {
            // Both arguments are ignored.
            return false;
        }
    }
}
