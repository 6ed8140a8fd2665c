/*
 * Supplies adorners for SelectionArea: the base list, plus a SelectAdorner over the element's
 * Location and Size properties.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    [AdornersProvider(typeof (SelectionArea))]
    public class SelectionAreaAdornersProvider : AdornersProvider<SelectionArea>
    {
        #region Методы

        public override void GetAdorners(SelectionArea element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            adorners.Add(new SelectAdorner(Container, element,
                "Location,Size"));
        }

        #endregion
    }
}
