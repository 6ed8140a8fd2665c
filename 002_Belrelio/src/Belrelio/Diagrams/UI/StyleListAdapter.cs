/*
 * Two list adapters that carry a DesignerModel alongside their list. The single-type-parameter
 * form only holds the model and clears it on disposal. The two-parameter form uses the model in
 * GetView to give each item the document's theme before the base class builds the view.
 */
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Belrelio.Core;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Android.Graphics;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.UI
{
    public class StyleListAdapter<T>
        : ListAdapter<T>
    {
        public StyleListAdapter(IList<T> list, Func<T, string> viewAction, DesignerModel designerModel)
            :base(list, viewAction)
        {
            DesignerModel = designerModel;
        }

        public DesignerModel DesignerModel { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DesignerModel = null;
            }

            base.Dispose(disposing);
        }
    }

    public class StyleListAdapter<T, TView>
        : ListAdapter<T, TView>
        where TView: View, IItemView<T>
    {
        public StyleListAdapter(IList<T> list)
            : base(list)
        {
        }

        public StyleListAdapter(IList<T> list, DesignerModel designerModel)
            : base(list)
        {
            DesignerModel = designerModel;
        }

        public DesignerModel DesignerModel { get; private set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The cast through object compiles for any T, but at run time each item must be a
            // ToolboxItem or null, otherwise it throws.
            var toolboxItem = (ToolboxItem)(object)this[position];
            // DesignerModel is null when the one-argument constructor is used; themes are then
            // not applied.
            if (toolboxItem != null && DesignerModel?.DocumentModel != null)
            {
                // The theme is set on the item itself before base.GetView runs, so the view built
                // from the item sees the current document theme.
                toolboxItem.Theme = (DocumentTheme)DesignerModel.DocumentModel.Theme;
            }

            return base.GetView(position, convertView, parent);
        }
    }
}
