// Stand-in for Android's android.util.DisplayMetrics (Mono.Android's Android.Util.DisplayMetrics): the display
// that Resources.System reports; a medium-density 1280x800 screen unless the host sets other values.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 1f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;
        public float ScaledDensity { get; set; } = 1f;
        public float Xdpi { get; set; } = 160f;
        public int WidthPixels { get; set; } = 1280;
        public int HeightPixels { get; set; } = 800;
    }

    public enum DisplayMetricsDensity
    {
        Medium = 160
    }
}
