/*
 * One-way binding converters that turn a bound IList<T> into a list adapter. The first uses item
 * views of type TView; the second renders each item as text through a delegate with a set size and
 * colour. Converting back to the model throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Graphics;

namespace Belrelio.Core
{
    public class ListAdapterConverter<T, TView> : IBindingConverter
        where TView: View, IItemView<T>
    {
        public object FromModel(object value, string action)
        {
            // A new adapter is built on every conversion; the value must be an IList<T>, or the
            // cast throws.
            return new ListAdapter<T, TView>((IList<T>)value);
        }

        public object ToModel(object value, string action)
        {
            throw new NotImplementedException();
        }
    }

    public class ListAdapterConverter<T> : IBindingConverter
    {
        public ListAdapterConverter(Func<T, string> viewAction, int textSize, Android.Graphics.Color textColor)
        {
            ViewAction = viewAction;
            TextSize = textSize;
            TextColor = textColor;
        }

        public int TextSize { get; set; }
        public Android.Graphics.Color TextColor { get; set; }

        public Func<T, string> ViewAction { get; private set; }
        public object FromModel(object value, string action)
        {
            // Text size and colour are copied when the adapter is created, so later changes affect
            // only adapters built afterwards.
            return new ListAdapter<T>((IList<T>)value, ViewAction) {TextColor = TextColor, TextSize = TextSize};
        }

        public object ToModel(object value, string action)
        {
            throw new NotImplementedException();
        }
    }
}
