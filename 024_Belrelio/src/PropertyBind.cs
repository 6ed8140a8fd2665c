/*
 * Binds a left expression to a right one so that the right value is assigned into the left. When
 * the bind is two-way, changes on the left are written back into the right or passed to a BindBack
 * callback. It holds two ExpressionBinds and routes their change callbacks into the two assign
 * methods, and the inUpdateState flag stops an assignment from triggering the opposite direction.
 */
using System;
using System.Linq.Expressions;

namespace Belrelio
{
    internal class PropertyBind : Bind
    {
        public PropertyBind(Expression left, Expression right, bool twoWay, BindTrigger trigger,
            Action<object> bindBack = null)
        {
            Action leftChanged = LeftPartChanged;
            if (!twoWay)
            {
                // A one-way bind gives the left side no callback, so changes on the left are never
                // observed.
                leftChanged = null;
            }
            Left = new ExpressionBind(left, leftChanged, trigger);
            Right = new ExpressionBind(right, RightPartChanged, null);
            TwoWay = twoWay;
            BindBack = bindBack;
        }

        public bool TwoWay { get; private set; }

        public Action<object> BindBack { get; private set; }

        private ExpressionBind Left { get; set; }

        private ExpressionBind Right { get; set; }

        private bool inUpdateState;

        public void AssignRightToLeft()
        {
            // The flag is set before assigning, so the change notification caused by Left.Assign
            // reaches LeftPartChanged while the flag is on and is ignored, which stops the two
            // sides from updating each other back and forth.
            inUpdateState = true;
            Left.Assign(Right.Calculate());
            // Both sides re-apply after every assignment, which refreshes their observers' targets
            // because the assignment may have replaced objects along either path.
            Left.ApplyAndSubscribe();
            Right.ApplyAndSubscribe();
            inUpdateState = false;
        }

        public void AssignLeftToRight()
        {
            inUpdateState = true;
            if (BindBack == null)
            {
                Right.Assign(Left.Calculate());
            }
            else
            {
                // When BindBack is given, the right expression is never assigned and the callback
                // receives the left value instead.
                BindBack(Left.Calculate());
            }
            Left.ApplyAndSubscribe();
            Right.ApplyAndSubscribe();
            inUpdateState = false;
        }

        private void LeftPartChanged()
        {
            if (!inUpdateState)
            {
                AssignLeftToRight();
            }
        }

        private void RightPartChanged()
        {
            if (!inUpdateState)
            {
                AssignRightToLeft();
            }
        }

        public override void Unsubscribe()
        {
            Left.Unsubscribe();
            Right.Unsubscribe();
        }

        public override void ApplyAndSubscribe()
        {
            AssignRightToLeft();
        }

        public override object Calculate()
        {
            return Right.Calculate();
        }
    }
}
