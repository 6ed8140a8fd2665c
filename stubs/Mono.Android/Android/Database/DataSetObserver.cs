// Stand-in for Android's android.database.DataSetObserver (Mono.Android's Android.Database.DataSetObserver): told when
// an adapter's data changes or becomes invalid.
namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }
}
