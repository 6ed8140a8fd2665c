/*
 * Exports an animation as a numbered series of image files written into a folder. Export(IFolder)
 * stores the target folder and passes WriteCurrentFrame as the callback to the inherited
 * WriteAnimation. Each callback call creates one file named from FileName, the current FrameNumber
 * and FileExtension. It then renders the frame into that file in the format the subclass supplies
 * through BitmapFormat.
 */
namespace Belrelio.Animations.UI
{
	using Belrelio.Drawing;
	using System;
	using System.IO;
	using System.Threading.Tasks;

	public abstract class BitmapSequenceExportFilterBase : BitmapAnimationExportFilterBase
	{
		/// <summary>
		/// Base name for every frame file. With the default "Image", FrameNumber 7 and extension
		/// "svg", the file is "Image00007.svg".
		/// </summary>
		private string fileName = "Image";
        private IFolder folder;

        protected abstract BitmapFormat BitmapFormat
        {
            get;
        }

        public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.SetProperty(ref this.fileName, value, "FileName");
			}
		}

		public override ExportDestinationType DestinationType
		{
			get 
			{
				return ExportDestinationType.Folder;
			}
		}

        public override async Task Export(IFolder folder)
        {
            // WriteCurrentFrame reads this field, so it has to be set before WriteAnimation starts
            // calling back.
            this.folder = folder;
            
            await this.WriteAnimation(this.WriteCurrentFrame);
        }

		private async Task WriteCurrentFrame(Document animatedDocument, Scene animatedScene)
		{
			// The "00000" format pads the frame number to at least five digits, so frame 12 gives
			// "00012". The stream is disposed after rendering, which closes each file before the
			// next callback.
			using (var stream = await (await this.folder.CreateFile(this.FileName + FrameNumber.ToString("00000")+"." + this.FileExtension)).OpenStreamForWriteAsync())
			{
				await RenderCurrentFrame(stream, animatedScene, BitmapFormat);
			}
		}

        public override Task Export(IFile file)
        {
            throw new NotImplementedException();
        }

        public override Task Export(Stream stream)
        {
            throw new NotImplementedException();
        }
    }
}
