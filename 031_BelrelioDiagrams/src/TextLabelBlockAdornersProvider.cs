/*
 * Overrides GetConnectAdorners with an empty body, so a TextLabelBlock gets no connection
 * adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(TextLabelBlock))]
    public class TextLabelBlockAdornersProvider : AdornersProvider<TextLabelBlock>
    {
        public override void GetConnectAdorners(TextLabelBlock element, IList<Adorner> adorners)
        {
        }
    }
}
