/*
 * Holds one shared set of WIC, Direct2D and DirectWrite factories, created together when the
 * static Current instance is initialized. The private constructor prevents other instances, so
 * callers reuse these factories.
 */
using SharpDX.Direct2D1;
using SharpDX.WIC;
using DWFactory = SharpDX.DirectWrite.Factory;

namespace Belrelio.Drawing
{
    public class Direct2DFactoryManager
    {
        public static Direct2DFactoryManager Current { get; } = new Direct2DFactoryManager();

        private readonly ImagingFactory wicFactory;
        private readonly Factory d2DFactory;
        private readonly DWFactory dwFactory;

        private Direct2DFactoryManager()
        {
            this.wicFactory = new SharpDX.WIC.ImagingFactory();
            this.d2DFactory = new Factory();
            this.dwFactory = new SharpDX.DirectWrite.Factory();
        }

        public ImagingFactory WicFactory => wicFactory;
        public Factory D2DFactory => d2DFactory;
        public DWFactory DwFactory => dwFactory;
    }
}
