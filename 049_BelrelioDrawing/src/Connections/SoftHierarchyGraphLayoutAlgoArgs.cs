/*
 * Tree layout options plus a cap on overlap-removal passes, which stop early once a pass finds no
 * overlap; the default cap is 20.
 */
namespace Belrelio.Drawing.Connections;

class SoftHierarchyGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
{
    public int MaxIterationCount { get; set; }

    public SoftHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, 
        double secondDirectionIndent, int maxIterationCount) 
        : base(direction, mainDirectionIndent, secondDirectionIndent)
    {
        MaxIterationCount = maxIterationCount;
    }
}
