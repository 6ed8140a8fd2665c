/*
 * Converts a style sequence into a list holding at most its first Take items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams 
{
  public class ThemeStylesConverter : ValueConverter<IEnumerable<ElementStyle>, IEnumerable<ElementStyle>>
  {
    public override IEnumerable<ElementStyle> Convert(IEnumerable<ElementStyle> value)
    {
      return value.Take(Take).ToList();
    }

    /// <summary>
    /// The default of 0 yields an empty list, and any negative value also yields an empty list.
    /// </summary>
    public int Take { get; set; }
  }
}
