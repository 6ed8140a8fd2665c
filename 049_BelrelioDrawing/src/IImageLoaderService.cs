/*
 * Loads an image by name, returning its bytes wrapped in an operation result.
 */
namespace Belrelio.Drawing
{
	public interface IImageLoaderService
	{
		IOperationResult<byte[]> LoadImage(string imageName);
	}
}
