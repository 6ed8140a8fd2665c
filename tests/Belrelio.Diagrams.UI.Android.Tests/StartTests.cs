using Xunit;

namespace Belrelio.Diagrams.UI.Android.Tests
{
    public class StartTests : AppTests
    {
        [Fact]
        public void DemoLauncherOpensTheGalleryThenTheDemoDesigner()
        {
            string output = Host("GrapholiteSplashActivity", "tap GalleryGrid[0]");
            Assert.Contains("form Grapholite.DemoDesignerForm", output);
        }

        [Fact]
        public void ArtStudioLauncherOpensABlankDrawing()
        {
            string output = Host("VectorArtStudio.GrapholiteSplashActivity");
            Assert.Contains("form VectorArtStudio.ArtDesignerForm", output);
        }
    }
}
