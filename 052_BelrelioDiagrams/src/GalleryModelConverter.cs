/*
 * Converts a designer model into its gallery child model, using the designer's own child-model
 * lookup.
 */
using System;
using Belrelio.Diagrams.UI;
using Belrelio;

namespace Belrelio.Diagrams 
{
  public class GalleryModelConverter : ValueConverter<GalleryModel, DesignerModel>
  {
    public override GalleryModel Convert(DesignerModel value)
    {
      return value.GetChildModel<GalleryModel>();
    }
  }
}
