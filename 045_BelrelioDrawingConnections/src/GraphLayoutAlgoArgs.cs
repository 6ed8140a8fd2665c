/*
 * Common base for layout arguments; exposes a fixed default indent of 40.1.
 */
namespace Belrelio.Drawing.Connections
{
    class GraphLayoutAlgoArgs
    {
        public static double DefaultIndent { get { return 40.1; } }
    }
}
