/*
 * Carries the same direction and two indents as the tree layout arguments, passing all three
 * unchanged to the base constructor and adding no members of its own.
 */
namespace Belrelio.Drawing.Connections
{
    class HardHierarchyGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
    {
        public HardHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent)
             : base(direction, mainDirectionIndent, secondDirectionIndent)
        {
        }
    }
}
