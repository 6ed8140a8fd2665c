/*
 * Carries a tree layout's settings: which way it runs, with Auto letting the algorithm choose from
 * the edge directions, plus indents along the main direction and the perpendicular one.
 */
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    internal class TreeGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public TreeGraphLayoutAlgoDirection Direction { get; set; }
        public double MainDirectionIndent { get; set; }
        public double SecondDirectionIndent { get; set; }

        public TreeGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent)
        {
            Direction = direction;
            MainDirectionIndent = mainDirectionIndent;
            SecondDirectionIndent = secondDirectionIndent;
        }
    }
}
