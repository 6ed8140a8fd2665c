/*
 * Result of one snap: the offset to apply and the guide segments to draw. ResultOffset starts as
 * Vector2D.Empty.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SnapData
    {
        public SnapData ()
        {
            SnapSegments = new List<SnapSegment> ();
            ResultOffset = Vector2D.Empty;
            
        }
        public Vector2D ResultOffset { get; set; }
        
        public List<SnapSegment> SnapSegments { get; private set; }
    }
}
