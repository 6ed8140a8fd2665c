// Stand-in for Android's android.view.ViewGroup (Mono.Android's Android.Views.ViewGroup): called members only.
// Children are kept in order; touches go to the child under the Down point (after OnInterceptTouchEvent), drags
// to the child under the point; drawing draws the visible children at their frames. No layout engine.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        View touchTarget;

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount { get { return children.Count; } }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return children.IndexOf(child);
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            AddView(child, -1, @params);
        }

        /// <summary>A view has one parent: adding a view that has one throws, as on Android.</summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            // An index past the end appends here; Android throws IndexOutOfBoundsException.
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow)
                child.DispatchAttachedToWindow();
            Invalidate();
        }

        public virtual void RemoveView(View view)
        {
            RemoveViewAt(children.IndexOf(view));
        }

        public virtual void RemoveViewAt(int index)
        {
            RemoveViews(index, 1);
        }

        public virtual void RemoveViews(int start, int count)
        {
            if (start < 0 || count <= 0)
                return;
            List<View> removed = children.GetRange(start, count);
            children.RemoveRange(start, count);
            foreach (View child in removed)
                Detach(child);
            Invalidate();
        }

        public virtual void RemoveAllViews()
        {
            RemoveViews(0, children.Count);
        }

        void Detach(View child)
        {
            if (touchTarget == child)
                touchTarget = null;
            child.Parent = null;
            if (IsAttachedToWindow)
                child.DispatchDetachedFromWindow();
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        /// <summary>The layout params of a child inflated into this group, from its layout_* attributes.</summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new LayoutParams(Context, attrs);
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (View child in children)
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            foreach (View child in children.ToArray())
                child.DispatchAttachedToWindow();
        }

        public override void DispatchDetachedFromWindow()
        {
            foreach (View child in children.ToArray())
                child.DispatchDetachedFromWindow();
            base.DispatchDetachedFromWindow();
        }

        /// <summary>Draws each visible child at its frame, less this group's scroll.</summary>
        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (View child in children.ToArray())
            {
                if (child.Visibility != ViewStates.Visible)
                    continue;
                canvas.Save();
                canvas.Translate(child.Left - ScrollX, child.Top - ScrollY);
                canvas.ClipRect(0, 0, child.Width, child.Height);
                child.Draw(canvas);
                canvas.Restore();
            }
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        IViewParent IViewParent.Parent { get { return Parent; } }

        /// <summary>
        /// A Down goes to the topmost visible child under the point that takes it; the rest of the gesture
        /// follows it there. OnInterceptTouchEvent may take the gesture for this group (the child gets Cancel).
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.ActionMasked == MotionEventActions.Down)
                touchTarget = null;
            // Asked on every event here; Android asks only on Down or while a child holds the
            // gesture.
            bool intercepted = OnInterceptTouchEvent(ev);
            if (intercepted)
            {
                if (touchTarget != null)
                {
                    MotionEvent cancel = OffsetFor(ev, touchTarget);
                    cancel.Action = MotionEventActions.Cancel;
                    touchTarget.DispatchTouchEvent(cancel);
                    touchTarget = null;
                }
                return base.DispatchTouchEvent(ev);
            }
            if (ev.ActionMasked == MotionEventActions.Down)
            {
                View child = ChildAt(ev.GetX(), ev.GetY(), c => c.DispatchTouchEvent(OffsetFor(ev, c)));
                if (child != null)
                {
                    touchTarget = child;
                    return true;
                }
                return base.DispatchTouchEvent(ev);
            }
            if (touchTarget != null)
            {
                View target = touchTarget;
                if (ev.ActionMasked == MotionEventActions.Up || ev.ActionMasked == MotionEventActions.Cancel)
                    touchTarget = null;
                return target.DispatchTouchEvent(OffsetFor(ev, target));
            }
            return base.DispatchTouchEvent(ev);
        }

        /// <summary>Drops go to the child under the point; other drag events reach every view of the tree.</summary>
        public override bool DispatchDragEvent(DragEvent e)
        {
            if (e.Action == DragAction.Drop)
            {
                View child = ChildAt(e.GetX(), e.GetY(), c => c.DispatchDragEvent(e.Offset(ScrollX - c.Left, ScrollY - c.Top)));
                return child != null || base.DispatchDragEvent(e);
            }
            bool result = base.DispatchDragEvent(e);
            // Every child gets each event here; on Android only views that returned true for
            // Started get later events.
            foreach (View child in children.ToArray())
                result |= child.DispatchDragEvent(e);
            return result;
        }

        View ChildAt(float x, float y, Func<View, bool> take)
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                View c = children[i];
                float cx = x + ScrollX, cy = y + ScrollY;
                if (c.Visibility == ViewStates.Visible && cx >= c.Left && cx < c.Right && cy >= c.Top && cy < c.Bottom && take(c))
                    return c;
            }
            return null;
        }

        MotionEvent OffsetFor(MotionEvent ev, View child)
        {
            MotionEvent e = MotionEvent.Obtain(ev);
            e.OffsetLocation(ScrollX - child.Left, ScrollY - child.Top);
            return e;
        }

        /// <summary>The size a child asks of its parent; the callers read the width only.</summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                // Height is dropped; Android's LayoutParams keeps it.
                Width = width;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Size(attrs, "layout_width");
            }

            static int Size(IAttributeSet attrs, string name)
            {
                switch (attrs.GetAttributeValue(null, name))
                {
                    // A missing layout_width gives WrapContent here; Android throws, asking for
                    // the attribute.
                    case null:
                    case "wrap_content":
                        return WrapContent;
                    case "match_parent":
                    case "fill_parent":
                        return MatchParent;
                    default:
                        return View.Dimension(attrs, name, WrapContent);
                }
            }

            public int Width { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Margins are not read from attributes here, unlike Android; they stay 0.
            /// </summary>
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
        }
    }
}
