using System.IO;
using System.Threading.Tasks;
using Belrelio.Drawing;
using System.Reflection;

namespace Belrelio.Diagrams.Icons {
	public class ImageLoaderService : IImageLoaderService {
	    public string Root { get; private set; }
        public Task<byte[]> LoadImage(string imageName) {
			using (MemoryStream ms = new MemoryStream()) {
				// The resource name is the namespace prefix plus the image path with "/" turned
				// into ".". "Business/MoneyBag" becomes
				// "Belrelio.Diagrams.Icons.Images.Business.MoneyBag".
				GetType().GetTypeInfo().Assembly.
					GetManifestResourceStream("Belrelio.Diagrams.Icons.Images." + imageName.Replace("/", ".")).
					CopyTo(ms);

                // The bytes are copied before the stream is disposed, so the completed task holds
                // its own array.
                return Task.FromResult(ms.ToArray());
            }
		}
	}
}
