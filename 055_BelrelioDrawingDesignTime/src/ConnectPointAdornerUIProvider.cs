/*
 * Connection points use the base circle handle with a 2.5 mm radius and the base blue colours.
 */
using Android;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Drawing.DesignTime
{
    [AdornerUIProvider(typeof(ConnectPointAdorner))]
    public class ConnectPointAdornerUIProvider : PointAdornerUIProviderBase<ConnectPointAdorner>
    {
        protected override float GetRadius(ConnectPointAdorner adorner)
        {
            return ToPixel(2.5);
        }
    }
}
