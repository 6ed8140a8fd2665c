/*
 * Provides actions and bindable values for a picture element selected in the parent document.
 * ReloadPicture lets the user choose an image file and replaces the primary selection's image
 * bytes. ScaleModes builds its choice list once and caches it. PictureScaleModeProperty builds an
 * expression tree that reads ScaleMode and gets the matching property from the parent's selection
 * property service.
 */
using System.Collections.Generic;

using System.Linq.Expressions;

using System.Windows.Controls;

using System.Reflection;
using System.IO;

using Belrelio.Drawing;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams
{
	public class PictureBlockUIModel : SubModel<DocumentModelBase>
	{
		List<BindItem<PictureScaleMode>> scaleModes;

		public PictureBlockUIModel(IContainer container, DocumentModelBase parentModel, string name)
			: base(container, parentModel, name)
		{
		}
		/// <summary>
		/// Command: reload picture
		/// </summary>
		[Command]
		public void ReloadPicture()
		{
			PictureBlock picture = ParentModel.SelectionService.PrimarySelection as PictureBlock;

			// If the primary selection is not a PictureBlock, the command does nothing and no
			// dialog is shown.
			if (picture != null) {
				OpenFileDialog dlg = new OpenFileDialog();

				dlg.Filter = "Images|*.jpg;*.jpeg;*.png";

				// Only a confirmed choice replaces the image. Cancelling leaves ImageStream as it
				// was.
				if (dlg.ShowDialog().Value) {
					using (Stream file = dlg.File.OpenRead()) {
						// The whole file goes into one array sized by its length, and that array
						// becomes the picture's ImageStream.
						byte[] bytes = new byte[file.Length];

						file.Read(bytes, 0, (int) file.Length);
						picture.ImageStream = bytes;
					}
				}
			}
		}

		public List<BindItem<PictureScaleMode>> ScaleModes
		{
			get	{
				// The list is built on first access and then reused, so every caller gets the same
				// instance.
				if (scaleModes == null) {
					scaleModes = new List<BindItem<PictureScaleMode>>() {
						new BindItem<PictureScaleMode>((PictureScaleMode.FillBounds), LocalizationManager.GetString("Ribbon", "FillBounds", "Fill bounds")),
						new BindItem<PictureScaleMode>((PictureScaleMode.PreserveAspectRatio), LocalizationManager.GetString("Ribbon", "PreserveAspectRatio", "Preserve aspect ratio"))
					};
				}
				return scaleModes;
			}
		}
		/// <summary>
		/// Gets the property for Picture element scale mode
		/// </summary>
		public SelectionProperty<PictureScaleMode> PictureScaleModeProperty
		{
			get	{
				SelectionPropertyService properties = ParentModel.SelectionProperties;

				// The tree is rebuilt on each get: a property access on parameter p through the
				// ScaleMode getter.
				ParameterExpression parameter = Expression.Parameter(typeof(PictureBlock), "p");

				Expression<System.Func<PictureBlock, PictureScaleMode>> expression = Expression.Lambda<System.Func<PictureBlock, PictureScaleMode>>(
					Expression.Property(parameter, typeof(PictureBlock).GetMethod("get_ScaleMode")), parameter
				);

				return properties.GetProperty<PictureScaleMode, PictureBlock>(expression);
			}
		}
	}
}
