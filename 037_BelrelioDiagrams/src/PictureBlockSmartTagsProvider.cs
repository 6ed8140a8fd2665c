/*
 * Builds the smart-tag menu for a PictureBlock: a command to pick a new image file, then one item
 * offering whichever scale mode is not current, then the base items. Choosing a picture reads the
 * file fully into a byte array and assigns that array to ImageStream.
 */
using Belrelio.Drawing;
using System.Collections.Generic;
using System.Windows.Controls;
using System.IO;

namespace Belrelio.Diagrams
{
	[SmartTagsProvider(typeof(PictureBlock))]
	public class PictureBlockSmartTagsProvider : SmartTagsProvider<PictureBlock>
	{
		public override void GetSmartTags(PictureBlock element, IList<SmartTagItem> items)
		{
			items.Add(new SmartTagCommandItem(Localize("ChangePicture", "Change picture"), "", () => ReloadImage(element)));

			// Only the mode not in effect is offered, so the same menu slot toggles between the
			// two modes.
			if (element.ScaleMode == PictureScaleMode.ScaleImage)
			{
				items.Add(new SmartTagCommandItem(Localize("PreservePictureAspectRatio", "Preserve picture aspect ratio"), "", () => element.ScaleMode = PictureScaleMode.PreserveAspectRatio));
			}
			else
			{
				items.Add(new SmartTagCommandItem(Localize("ScalePictureToFillBounds", "Scale picture to fill bounds"), "", () => element.ScaleMode = PictureScaleMode.ScaleImage));
			}

			base.GetSmartTags(element, items);
		}

		void ReloadImage(PictureBlock element)
		{
			var dialog = new OpenFileDialog();
			// Only .jpg, .jpeg and .png files are listed.
			dialog.Filter = "Images|*.jpg;*.jpeg;*.png";
			// Cancelling the dialog leaves the current image unchanged.
			if (dialog.ShowDialog().Value)
			{
				using (Stream imageStream = dialog.File.OpenRead())
				{
					// The whole file is read into memory, in as many reads as the stream needs.
					var bytes = new byte[imageStream.Length];
					int offset = 0, read;
					while (offset < bytes.Length && (read = imageStream.Read(bytes, offset, bytes.Length - offset)) > 0)
						offset += read;
					// ImageStream receives raw bytes, not the open stream.
					element.ImageStream = bytes;
				}
			}
		}
	}
}
