/*
 * Shows a list adapter's items in a popup and lets the caller await the user's choice. Show builds
 * a framed list view, sizes the window from the rows CalcWidth measures, and hooks item clicks. It
 * completes the shared result source when the window is dismissed. The returned bool tells whether
 * an enabled command item that closes the menu was picked, and Result then holds that item. The
 * parent form's ActivityDestroy event dismisses the window, which also completes the task. Adapter
 * must be set before Show, and Dispose clears the adapter's list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Belrelio.Core
{
    /// <summary>
    /// Custom popup menu
    /// </summary>
    public class CustomPopupMenu: IDisposable
    {
        public CustomPopupMenu(Form parent)
        {
            this.Parent = parent;
        }
        
        public Form Parent {get; private set; }
        
        public ListAdapter Adapter { get; set; }
        
        public MenuItemBase Result {get; private set; }
        
        /// <summary>
        /// The popup is placed above the touch point. Its top edge is y minus the summed row height
        /// minus 10dp. For example, with y=500, rows totalling 200 px and Dp(10)=30, the top is at
        /// 270. Its left edge is x plus 5dp.
        /// </summary>
        public async Task<bool> Show(float x, float y)
        {
            var customView = new FrameLayout(Parent.Activity);
            customView.SetBackgroundResource(Resource.Drawable.ContextMenuPanel);
            customView.SetPadding(AndroidConvert.Dp(5), AndroidConvert.Dp(5), AndroidConvert.Dp(5), AndroidConvert.Dp(5));
            
            var listView = new BListView(Parent.Activity, null);
            listView.SetBackgroundColor(Android.Graphics.Color.White);
            
            customView.AddView(listView,new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            listView.Adapter=Adapter;
            
            using(var window = new PopupWindow(customView, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent))
            {
                
                // If the activity is destroyed while the menu is open, this dismisses it so the
                // awaiting task still completes instead of hanging.
                destroyActivity=delegate
                {
                    if(window.IsShowing)
                        window.Dismiss();
                };
                
                Parent.ActivityDestroy+=destroyActivity;
                // Reset on each Show so a selection from an earlier Show is not reported again.
                itemSelected=false;
                
                itemClick=delegate(object s1, AdapterView.ItemClickEventArgs a1)
                {
                    
                    var item=Adapter[a1.Position] as MenuItemCommand;
                    
                    // Checkable (unless CloseOnClick) or disabled items keep the menu open.
                    // Checkable ones run their command in place.
                    if(item!=null && item.Command.CanExecute(null) && (!item.Checkable || item.CloseOnClick))
                    {
                        this.Result = (MenuItemBase)Adapter[a1.Position];
                        itemSelected=true;
                        window.Dismiss();
                    }
                    else
                    {
                        // Reassigning the same adapter forces the list to rebuild its rows, so a
                        // toggled checkable item or an unchanged disabled item is redrawn in its
                        // current state.
                        if(item!=null && item.Command.CanExecute(null))
                            item.Command.Execute(null);
                        var a = listView.Adapter;
                        listView.Adapter = null;
                        listView.Adapter = a;
                        listView.Invalidate();
                    }
                    
                };
                
                listView.ItemClick+=itemClick;
                
                // This is the only place the result is completed. It runs for an item pick, an
                // outside touch and activity destruction alike. The click handler is unhooked so
                // the list does not keep this popup alive.
                window.DismissEvent+= delegate 
                {
                    listView.ItemClick-=itemClick;
                    result.SetResult(itemSelected);
                };
                
                // The width sizes the window, and the summed height is used to lift the popup
                // above the touch point.
                var size = CalcWidth(customView, Adapter);
                
                // The 10dp covers the 5dp padding on each side of the frame.
                window.Width = (int)size.X + AndroidConvert.Dp(10);
                
                
                // An empty drawable is set as the window background. The managed wrapper is
                // disposed once it has been handed to the window.
                var dw = new Android.Graphics.Drawables.BitmapDrawable();
                window.SetBackgroundDrawable(dw);
                dw.Dispose();
                
                // these two lines make the PopupWindow dismissable by touching outside it
                window.Focusable = true;
                window.OutsideTouchable = true;
                
                // Created before ShowAtLocation so the dismiss handler always has a source to
                // complete.
                result = new TaskCompletionSource<bool>();
                
                window.ShowAtLocation(customView, GravityFlags.NoGravity, (int)x + AndroidConvert.Dp(5), (int)(y - size.Y - AndroidConvert.Dp(10)));
                await result.Task;
                
                // remove event handler
                Parent.ActivityDestroy-=destroyActivity;
                customView.Dispose();
            }
            // The task has already completed at this point, so reading Result does not block.
            return result.Task.Result;
        }
        
        // Calculate the width of custom popup
        Vector2D CalcWidth(FrameLayout fl, ListAdapter Adapter)
        {
            int width = 0;
            int height = 0;
            // Calc item width
            
            
            for(int i=0; i < Adapter.Count; i++)
            {
                var item=Adapter.GetView(i, null, fl);
                item.Measure(0,0);
                if(width<item.MeasuredWidth)
                    width=item.MeasuredWidth;
                height+=item.MeasuredHeight;
                item.Dispose();
            }
            return new Vector2D(width, height);
        }
        
        
        /// <summary>
        /// Replaced with a new source on every Show.
        /// </summary>
        public TaskCompletionSource<bool> result;
        bool itemSelected;
        EventHandler<AdapterView.ItemClickEventArgs> itemClick;
        EventHandler destroyActivity;
        
        /// <summary>
        /// Setting the list to null makes the adapter notify its views. The menu then drops its
        /// adapter reference.
        /// </summary>
        public void Dispose()
        {
            if(Adapter!=null)
                Adapter.List=null;
            Adapter=null;            
        }
    }
}
