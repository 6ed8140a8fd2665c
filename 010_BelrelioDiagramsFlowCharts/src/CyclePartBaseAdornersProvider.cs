/*
 * Adds border, delete and smart-tag adorners to every cycle part after the base adorners, with no
 * resize or move handles of its own.
 */
using System.Collections.Generic;

using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(CyclePartBase))]
    public class CyclePartBaseAdornersProvider : AdornersProvider<CyclePartBase>
    {
        public override void GetAdorners(CyclePartBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new BorderAdorner(this.Container,element));
            adorners.Add(new DeleteAdorner(this.Container,element));
            adorners.Add(new SmartTagAdorner(this.Container, element));
            
        }
    }
}
