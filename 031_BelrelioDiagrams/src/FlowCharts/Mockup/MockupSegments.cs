/*
 * Declares the internal class MockupSegments, which has no members.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Mockup
{
    internal class MockupSegments
    {
    }
}
