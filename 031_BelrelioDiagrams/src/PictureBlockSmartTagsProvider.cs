/*
 * Builds the smart-tag menu for a picture block: change picture, a scale-mode toggle, three fixed
 * rotations, two flips, crop and reload, followed by the base items. Loading a picture goes
 * through ReloadPicture, which asks for a file and copies its bytes into the block's ImageStream.
 */
using System;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(PictureBlock))]
public class PictureBlockSmartTagsProvider : SmartTagsProvider<PictureBlock>
{
    public override void GetSmartTags(PictureBlock element, IList<SmartTagItem> items)
    {
        items.Add(new SmartTagCommandItem(Localize("ChangePicture", "Change picture"), SmartIconNames.Picture, () => ReloadPicture(element)));
        // Only the scale mode the picture is not currently in is offered. Any mode other than
        // FillBounds offers Fill bounds.
        if (element.ScaleMode == PictureScaleMode.FillBounds)
        {
            items.Add(new SmartTagCommandItem(Localize("PreservePictureAspectRatio", "Preserve aspect"), "\uE1D9", () => element.ScaleMode = PictureScaleMode.PreserveAspectRatio));
        }
        else
        {
            items.Add(new SmartTagCommandItem(Localize("ScalePictureToFillBounds", "Fill bounds"), "\uE1D9", () => element.ScaleMode = PictureScaleMode.FillBounds));
        }

        items.Add(new SmartTagCommandItem(Localize("Rotate90", "Rotate 90"), SmartIconNames.Rotate, () => PictureBlockTransformUtilities.Rotate(element, 90, Container)));
        items.Add(new SmartTagCommandItem(Localize("Rotate180", "Rotate 180"), SmartIconNames.Rotate, () => PictureBlockTransformUtilities.Rotate(element, 180, Container)));
        items.Add(new SmartTagCommandItem(Localize("Rotate270", "Rotate 270"), SmartIconNames.Rotate, () => PictureBlockTransformUtilities.Rotate(element, 270, Container)));
        items.Add(new SmartTagCommandItem(Localize("FlipX", "Flip X"), SmartIconNames.FlipX, () => PictureBlockTransformUtilities.FlipX(element, Container)));
        items.Add(new SmartTagCommandItem(Localize("FlipY", "Flip Y"), SmartIconNames.FlipY, () => PictureBlockTransformUtilities.FlipY(element, Container)));
        items.Add(new SmartTagCommandItem("Crop", "\uE096", () =>
        {
            // Crop is handled by the service resolved when the item runs, and the block is not
            // passed to it.
            var imageEditor = Container.Resolve<IProvideBeziergonTool>();
            imageEditor.CropPicture();
        }));
        items.Add(new SmartTagCommandItem(Localize("Reload", "Reload"), SmartIconNames.Reload, () => ReloadPicture(element)));


        base.GetSmartTags(element, items);
    }

    public async void ReloadPicture(PictureBlock block)
    {
        var fsProvider = Container.Resolve<IFileSystemProvider>();
        // When no file comes back (null), nothing happens.
        var file = await fsProvider.ShowOpenDialog("jpg,jpeg,png");
        if (file != null)
        {
            var progressIndicator = Container.Resolve<IProgressDialog>();
            try
            {
                // The progress dialog is hidden in finally, so it closes on success or failure.
                // Errors appear as a message instead of propagating.
                progressIndicator.Show("");
                using (var sr = await file.OpenStreamForReadAsync())
                {
                    var block2 = new byte[sr.Length];
                    int offset = 0, read;
                    // Read may return fewer bytes than requested, so the loop continues until the
                    // buffer is full or Read returns 0.
                    while (offset < block2.Length && (read = sr.Read(block2, offset, block2.Length - offset)) > 0)
                        offset += read;
                    block.ImageStream = block2;
                }
            }
            catch (Exception e)
            {
                await Container.Resolve<IMessageDialog>().ShowMessageAsync(e.Message);
            }
            finally
            {
                progressIndicator.Hide();
            }
        }
    }
}
