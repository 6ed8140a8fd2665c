using Android.Views;

namespace Belrelio.Core
{
    /// <summary>
    /// Shows a view for true and hides it (Gone) for false; inverse turns that round.
    /// </summary>
    public class VisibleConverter : IBindingConverter
    {
        private bool inverse;

        public VisibleConverter(bool inverse)
        {
            this.inverse = inverse;
        }

        public object FromModel(object value, string action)
        {
            return (bool)value != inverse ? ViewStates.Visible : ViewStates.Gone;
        }

        public object ToModel(object value, string action)
        {
            return ((ViewStates)value == ViewStates.Visible) != inverse;
        }
    }
}
