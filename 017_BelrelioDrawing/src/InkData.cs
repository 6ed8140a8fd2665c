/*
 * Wraps one InkSegment list, created with the object; the getter-only Segments property hands
 * callers that same list to edit in place.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class InkData
    {
        List<InkSegment> segments = new List<InkSegment>();
        public List<InkSegment> Segments
        {
            get { return segments; }
        }
    }
}
