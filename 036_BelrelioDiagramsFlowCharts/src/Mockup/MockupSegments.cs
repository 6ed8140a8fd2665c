/*
 * Declares an internal class with no fields, whose parameterless constructor does nothing.
 */
namespace Belrelio.Diagrams.FlowCharts.Mockup
{
    internal class MockupSegments
    {
        public MockupSegments()
        {
        }

    }
}
