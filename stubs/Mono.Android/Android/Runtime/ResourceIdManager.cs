// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager: every Resource class calls UpdateIdValues from its
// static constructor; the stand-in's resource table then reads the loaded Resource classes (see ResourceTable).
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
            Android.Content.Res.ResourceTable.Update();
        }
    }
}
