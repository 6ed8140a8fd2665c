/*
 * Renders one row of an element outline tree and binds it to an IElementOutline. Its indent and
 * level visibility are derived from the element, and it re-raises change notifications for both
 * whenever the element is replaced or raises any property change, so bound child views refresh.
 * SelectElement turns a tap into a selection or a layer change through DocumentModel, which must
 * be set first.
 */
using System;
using Android.Util;
using Android.Content;
using Android.Views;
using Belrelio;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams;
using Belrelio.Diagrams.UI;

namespace Android.Widget
{
    public class TreeViewElementView : BCustomView, ITreeViewElement<IElementOutline>
    {
        public TreeViewElementView(Android.Content.Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

#pragma warning disable 108
        public TreeViewElementView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }
#pragma warning restore 108

        public IBindingConverter GetVisibleConverter()
        {
            return new VisibleConverter(true);
        }

        IElementOutline element;
        public IElementOutline Element
        {
            get
            {
                return element;
            }
            set
            {
                if (element != value)
                {
                    // Unhooks the old element before switching so it no longer pushes
                    // notifications into this row; the new element is hooked only when non-null.
                    if(element != null)
                        element.PropertyChanged -= Element_PropertyChanged;
                    element = value;
                    if(element != null)
                        element.PropertyChanged += Element_PropertyChanged;
                    // LevelVisible and Intent are derived from the element, so they are announced
                    // together with it.
                    RaisePropertyChanged("Element");
                    RaisePropertyChanged("LevelVisible");
                    RaisePropertyChanged("Intent");
                }
            }
        }

        private void Element_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Raised for every property name, because the outline level or the children may have
            // changed.
            RaisePropertyChanged("LevelVisible");
            RaisePropertyChanged("Intent");
        }

        DocumentModel documentModel;
        public DocumentModel DocumentModel {
            get
            {
                return documentModel;
            }
            set
            {
                if (documentModel != value)
                {
                    documentModel = value;
                    RaisePropertyChanged("DocumentModel");
                }
            }
        }

        /// <summary>
        /// Alias of Element required by ITreeViewElement; reading and writing go to the same field.
        /// </summary>
        public IElementOutline Value
        {
            get
            {
                return Element;
            }
            set
            {
                Element = value;
            }
        }

        /// <summary>
        /// Non-layer elements are added to the current selection. For a layer, the first call makes
        /// it the current layer, and a call on the layer that is already current starts renaming
        /// it. Element and DocumentModel must be non-null.
        /// </summary>
        public void SelectElement()
        {
            if (!Element.IsLayer)
                DocumentModel.SelectionService.Select(Element.DesignedElement, SelectionMode.Add);
            else
            {
                if (DocumentModel.Page.CurrentLayer != Element.DesignedElement)
                {
                    DocumentModel.Page.CurrentLayer = Element.DesignedElement as Layer;
                }
                else
                {
                    DocumentModel.RenameElement((Layer)Element.DesignedElement);
                }
            }
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.TreeViewElementView;
        }

        public int Intent
        {
            get
            {
                // Indent grows 20 dp per outline level, e.g. level 2 gives 40 dp; no element gives
                // no indent.
                if (Element == null)
                    return 0;
                return Element.OutlineLevel * AndroidConvert.Dp(20);
            }
        }

        public ViewStates LevelVisible
        {
            get
            {
                // Invisible rather than Gone keeps the layout space, so rows without children stay
                // aligned with rows that have them.
                if (Element == null || !Element.IsOutlineHasChildren)
                    return ViewStates.Invisible;
                return ViewStates.Visible;
            }
        }

        /// <summary>
        /// Each of these accessors searches the inflated layout on every read and returns null if
        /// the id is absent.
        /// </summary>
        BCheckBox checkBox
        {
            get
            {
                return FindViewById<BCheckBox>(Belrelio.Diagrams.UI.Resource.Id.CheckBox);
            }
        }

        BButton visibleButton
        {
            get
            {
                return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.VisibleButton);
            }
        }

        BButton obstacleButton
        {
            get
            {
                return FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.ObstacleButton);
            }
        }

        BTextView textView
        {
            get
            {
                return FindViewById<BTextView>(Belrelio.Diagrams.UI.Resource.Id.TextView);
            }
        }
    }
}
