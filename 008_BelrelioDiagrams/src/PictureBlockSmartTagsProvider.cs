/*
 * Builds the smart-tag menu for a picture block. Each entry wraps a delegate that captures the
 * element and acts only when clicked. Changing or reloading the picture goes through
 * ReloadPicture, which asks for a file, reads all of its bytes and assigns them to the block's
 * ImageStream. Rotations and flips are handed to PictureBlockTransformUtilities together with this
 * provider's container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(PictureBlock))]
public class PictureBlockSmartTagsProvider : SmartTagsProvider<PictureBlock>
{
	public override void GetSmartTags(PictureBlock element, IList<SmartTagItem> items)
	{
		items.Add(new SmartTagCommandItem(Localize("ChangePicture", "Change picture"), "", delegate
		{
			ReloadPicture(element);
		}));
		// Only one scale-mode entry is offered: the one that switches away from the current mode.
		// Any mode other than FillBound offers "Fill bounds".
		if (element.ScaleMode == PictureScaleMode.FillBound)
		{
			items.Add(new SmartTagCommandItem(Localize("PreservePictureAspectRatio", "Preserve aspect"), "\uE1D9", delegate
			{
				element.ScaleMode = PictureScaleMode.Preserve;
			}));
		}
		else
		{
			items.Add(new SmartTagCommandItem(Localize("ScalePictureToFillBounds", "Fill bounds"), "\uE1D9", delegate
			{
				element.ScaleMode = PictureScaleMode.FillBound;
			}));
		}
		items.Add(new SmartTagCommandItem(Localize("Rotate90", "Rotate 90"), "", delegate
		{
			PictureBlockTransformUtilities.Rotate(element, 90, base.Container);
		}));
		items.Add(new SmartTagCommandItem(Localize("Rotate180", "Rotate 180"), "", delegate
		{
			PictureBlockTransformUtilities.Rotate(element, 180, base.Container);
		}));
		items.Add(new SmartTagCommandItem(Localize("Rotate270", "Rotate 270"), "", delegate
		{
			PictureBlockTransformUtilities.Rotate(element, 270, base.Container);
		}));
		items.Add(new SmartTagCommandItem(Localize("FlipX", "Flip X"), "", delegate
		{
			PictureBlockTransformUtilities.FlipX(element, base.Container);
		}));
		items.Add(new SmartTagCommandItem(Localize("FlipY", "Flip Y"), "", delegate
		{
			PictureBlockTransformUtilities.FlipY(element, base.Container);
		}));
		// The bezier tool is resolved when the entry is clicked, not when the menu is built.
		items.Add(new SmartTagCommandItem("Crop", "\uE096", delegate
		{
			base.Container.Resolve<IProvideBeziergonTool>().CropPicture();
		}));
		items.Add(new SmartTagCommandItem(Localize("Reload", "Reload"), "", delegate
		{
			ReloadPicture(element);
		}));
		// The base items are appended after these, so the picture commands come first in the list.
		base.GetSmartTags(element, items);
	}

	public async void ReloadPicture(PictureBlock block)
	{
		// A null result means no file was picked, and nothing else happens.
		IFile file = await base.Container.Resolve<IFileSystemProvider>().ShowOpenDialog("jpg,jpeg,png");
		if (file != null)
		{
			IProgressDialog progressDialog = base.Container.Resolve<IProgressDialog>();
			try
			{
				Exception ex = null;
				// The inner catch only stores the exception, so the message can be awaited inside
				// the outer try. The finally block therefore hides the progress dialog only after
				// the message is dismissed.
				try
				{
					progressDialog.Show("");
					using Stream stream = await file.OpenStreamForReadAsync();
					byte[] array = new byte[stream.Length];
					int offset = 0, read;
					// A single Read may return fewer bytes than requested. The loop keeps reading
					// until the array is full or Read returns 0. For example, a 10,000-byte file
					// read in pieces of 4,096, 4,096 and 1,808 fills offsets 0 through 9,999.
					while (offset < array.Length && (read = stream.Read(array, offset, array.Length - offset)) > 0)
						offset += read;
					// The image is replaced only after the read succeeds. If an exception is
					// thrown earlier, the block keeps its previous bytes.
					block.ImageStream = array;
				}
				catch (Exception ex2)
				{
					ex = ex2;
				}
				if (ex != null)
				{
					await base.Container.Resolve<IMessageDialog>().ShowMessageAsync(ex.Message);
				}
			}
			finally
			{
				progressDialog.Hide();
			}
		}
	}
}
