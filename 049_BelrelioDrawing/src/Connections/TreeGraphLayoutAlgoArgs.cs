/*
 * Shared options for tree layouts: the flow direction, the gap between layers along the main axis,
 * and the gap between neighbouring vertices along the second axis.
 */
namespace Belrelio.Drawing.Connections;

class TreeGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
{
    public TreeGraphLayoutAlgoDirection Direction { get; set; }
    public double MainDirectionIndent { get; set; }
    public double SecondDirectionIndent { get; set; }

    public TreeGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent,
        double secondDirectionIndent)
    {
        Direction = direction;
        MainDirectionIndent = mainDirectionIndent;
        SecondDirectionIndent = secondDirectionIndent;
    }
}
