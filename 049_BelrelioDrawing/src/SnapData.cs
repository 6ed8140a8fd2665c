using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Model pro data o snapech
    /// </summary>
    public class SnapData
    {
        /// <summary>
        /// Vytvori novou instanci SnapData
        /// </summary>
        public SnapData()
        {
            // A new instance snaps to nothing and moves by zero until segments and an offset are
            // set.
            SnapSegments = new List<SnapSegment>();
            // Empty offset means no snap correction is applied.
            ResultOffset = Vector2D.Empty;
        }

        /// <summary>
        /// Posunuti, ktere se ma udelat, aby se element prichytil na kreslenou geometrii
        /// </summary>
        public Vector2D ResultOffset { get; set; }

        /// <summary>
        /// Segmenty, na ktere se pri vypoctu obnoveni pokusi prichytit aktualni element
        /// </summary>
        public List<SnapSegment> SnapSegments { get; private set; }
    }
}
