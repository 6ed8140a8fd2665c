using System;
using Android.Views;

namespace Belrelio.Core
{
    /// <summary>
    /// A ListAdapterConverter with the text rows' usual size and colour, which callers may change;
    /// a null viewAction shows each item's ToString.
    /// </summary>
    public class SimpleListAdapterConverter<T> : ListAdapterConverter<T>
    {
        public SimpleListAdapterConverter(Func<T, string> viewAction)
            : base(viewAction, AndroidConvert.Dp(20), Android.Graphics.Color.Black)
        {
        }
    }

    public class SimpleListAdapterConverter<T, TView> : ListAdapterConverter<T, TView>
        where TView : View, IItemView<T>
    {
    }
}
