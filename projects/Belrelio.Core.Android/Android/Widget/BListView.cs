using System.ComponentModel;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A list over a Belrelio.Core.ListAdapter whose SelectedElement is the item last clicked (or
    /// set); a selection set before its adapter is applied when the adapter comes.
    /// </summary>
    public class BListView : ListView, INotifyPropertyChanged
    {
        object selectedElement;

        public BListView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            ItemClick += (s, e) => SelectedElement = ((Belrelio.Core.ListAdapter)Adapter)[e.Position];
        }

        public override IListAdapter Adapter
        {
            get { return base.Adapter; }
            set
            {
                base.Adapter = value;
                Select();
            }
        }

        public object SelectedElement
        {
            get { return selectedElement; }
            set
            {
                if (selectedElement != value)
                {
                    selectedElement = value;
                    Select();
                    RaisePropertyChanged("SelectedElement");
                }
            }
        }

        void Select()
        {
            var adapter = Adapter as Belrelio.Core.ListAdapter;
            SetSelection(adapter == null ? InvalidPosition : adapter[selectedElement]);
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// The list that picks one of its items, as a drop-down does; here every item is a child view
    /// that a tap selects.
    /// </summary>
    public class ComboBox : BListView
    {
        public ComboBox(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// A grid whose SelectedElement is the item last clicked.
    /// </summary>
    public class BGridView : GridView
    {
        public BGridView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            ItemClick += (s, e) => SetSelection(e.Position);
        }

        public object SelectedElement
        {
            get
            {
                var adapter = Adapter as Belrelio.Core.ListAdapter;
                return adapter == null || SelectedItemPosition < 0 ? null : adapter[SelectedItemPosition];
            }
        }
    }
}
