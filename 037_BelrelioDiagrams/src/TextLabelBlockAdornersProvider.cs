/*
 * Text label blocks get an empty connect-adorner override, so none are added for them.
 */
using Belrelio.Drawing;
using System.Collections.Generic;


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
