/*
 * Arrange panel whose layer menu offers one entry for each element of the current page. Picking an
 * entry moves the currently selected drawing elements onto that element as a layer, through
 * GroupUtilities.MoveToLayer. The menu opens near the layer button of the inflated layout, so
 * ShowLayerMenu needs that layout in place first.
 */
namespace Android.Widget
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Belrelio;
    using Belrelio.Core;
    using Belrelio.Diagrams;
    using Belrelio.Drawing;
    using Belrelio.Diagrams.UI;
    
    using Android.Content;
    using Android.Util;

    public class ArrangeView : PanelBase
    {
        public ArrangeView(Context context, PanelControl panel, IAttributeSet attrs = null)
            : base(context, panel, attrs)
        {

        }
        public ArrangeView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Each entry is captioned with the element's OutlineName, and its command captures that
        /// element.
        /// </summary>
        public void ShowLayerMenu()
        {
            List <MenuItemBase> menuItems = new List<MenuItemBase>();
            foreach (var layer in DesignerModel.DocumentModel.Page.Elements)
            {
                menuItems.Add(new MenuItemCommand(layer.OutlineName, new MenuCommand((o) =>
                            {
                                // Selection is read when an entry is chosen, not when the menu is
                                // built; the as cast passes null for an element that is not an
                                // ILayer.
                                GroupUtilities.MoveToLayer(DesignerModel.DocumentModel.Page, DesignerModel.DocumentModel.SelectionService.Selection.OfType<IDrawingElement>(), layer as ILayer);
                            })));
            }
            // GetLocationOnScreen fills the array with the button's screen x and y. The menu is
            // shifted 200 left and 50 down, so a button at (900, 100) opens the menu at (700,
            // 150).
            int[] loc_int = new int[2];
            layerButton.GetLocationOnScreen(loc_int);
            DesignerForm.ShowContextMenu(menuItems, new Vector2D(loc_int[0]-200, loc_int[1]+ 50), false, false);
        }

        public override int GetLayoutResourceId()
        {
            return Belrelio.Diagrams.UI.Resource.Layout.ArrangeView;
        }

        public ICommand ShowMenuCommand { get; private set; }

        BButton layerButton => FindViewById<BButton>(Belrelio.Diagrams.UI.Resource.Id.layerButton);

    }
}
