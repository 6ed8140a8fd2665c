using System.Threading.Tasks;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
	public partial class FileSystemProvider
	{
		/// <summary>
		/// Asks for the file as ShowSaveDialog does and writes the data to it; null when cancelled.
		/// </summary>
		public async Task<IFile> SaveWithDialogHack(string filters, string fileName, string extension, byte[] data)
		{
			var file = await ShowSaveDialog(filters, fileName, extension);
			return file == null ? null : await SaveHack(file, data);
		}

		public async Task<IFile> SaveHack(IFile file, byte[] data)
		{
			using (var stream = await file.OpenStreamForWriteAsync())
			{
				await stream.WriteAsync(data, 0, data.Length);
			}
			return file;
		}
	}
}
