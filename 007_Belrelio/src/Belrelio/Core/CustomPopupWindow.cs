/*
 * Wraps a view supplied by the caller in a popup whose Show methods complete when it is dismissed.
 * Each Show calls CreatePopup to get a fresh window and completion source. The dismiss handler
 * unhooks itself, disposes the window, nulls it and completes the task. Destroying the parent
 * form's activity dismisses an open popup, and so does Dispose, which also unsubscribes from the
 * form.
 */
using System;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;

namespace Belrelio.Core
{
    public class CustomPopupWindow:IDisposable
    {
        
        private Form parentForm;
        View customView;
        
        private PopupWindow window;
        private TaskCompletionSource<bool> resultDialog;
        
        public CustomPopupWindow(Form parentForm, View customView)
        {
            this.parentForm = parentForm;
            this.customView = customView;
            
            // Subscribed for the object's whole lifetime; only Dispose(true) removes it.
            parentForm.ActivityDestroy+=parentForm_ActivityDestroy;
        }
        
        void parentForm_ActivityDestroy(object sender, EventArgs e)
        {
            CloseDialog();
        }
        
        public void CloseDialog()
        {
                // Does nothing if no popup was created or it was already dismissed.
                if (window != null && window.IsShowing)
                {
                    window.Dismiss();
                }
        }
        
        /// <summary>
        /// Focusable and OutsideTouchable let a touch outside the popup dismiss it.
        /// </summary>
        private void CreatePopup()
        {
            window=new PopupWindow(customView, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.Focusable=true;
            window.OutsideTouchable=true;
            window.Touchable=true;
            
            window.DismissEvent+=pop_DismissEvent;
            
            
            
            var dw = new Android.Graphics.Drawables.BitmapDrawable();
            window.SetBackgroundDrawable(dw);
            dw.Dispose();
            
            resultDialog = new TaskCompletionSource<bool>();
        }
        
        void pop_DismissEvent(object sender, EventArgs e)
        {
            // Guards against a second dismiss notification, because completing the same
            // TaskCompletionSource twice would throw.
            if(window!=null)
            {
                window.DismissEvent -= pop_DismissEvent;
                window.Dispose();
                window = null;
                
                resultDialog.SetResult(true);
            }
        }
        
        public async Task Show(Vector2D pos)
        {
            CreatePopup();
            window.ShowAtLocation(customView, GravityFlags.NoGravity, (int)pos.X, (int)pos.Y);
            await resultDialog.Task;
        }
        
        public async Task Show(View anchorView)
        {
            CreatePopup();
            // The dropdown is offset 10 px right and 10 px down from the anchor's bottom-left
            // corner.
            window.ShowAsDropDown(anchorView, 10,10);
            await resultDialog.Task;
            
        }

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
			    // parentForm is nulled after the first call, so repeated Dispose calls do nothing.
			    if (parentForm != null)
                {
                    CloseDialog();
			        parentForm.ActivityDestroy-=parentForm_ActivityDestroy;
			        parentForm = null;
			        customView = null;
                }
			}
		}
 
		public void Dispose()
		{
			Dispose(true);
		}




    }
}
