/*
 * Converts a page orientation into a localized name, falling back to the enum name when there is
 * no entry.
 */
using System;
using System.Text;

namespace Belrelio.Diagrams 
{
  public class LocalizeOrientationNameConverter : ValueConverter<string, PageOrientation>
  {
    public override string Convert(PageOrientation value)
    {
      return LocalizationService.Current.GetString("Properties", "PageOrientation" + value.ToString(), value.ToString());
    }
  }
}
