/*
 * An ExpressionBind wraps one parameterless expression so it can be evaluated, written to and
 * watched. Calculate compiles and runs the whole expression. Assign compiles only the owner part
 * of its final property access and sets that property, after a bind-back converter may have
 * removed a ToString, not or ?? wrapper. ApplyAndSubscribe builds PropertyObservers through
 * ObserverExpressionVisitor when a Changed callback exists and then refreshes their targets, while
 * Unsubscribe clears those targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Belrelio
{
    internal class ExpressionBind : Bind
    {
        public ExpressionBind(Expression expr, Action changed, BindTrigger trigger)
            : base()
        {
            Expr = expr;
            Changed = changed;
            Trigger = trigger;
        }

        public Expression Expr { get; private set; }

        Delegate targetDelegate, fullDelegate;

        PropertyInfo targetPropertyInfo;

        List<PropertyObserver> observers;

        public Action Changed { get; private set; }

        public BindTrigger Trigger { get; private set; }

        Func<object, object> convertBack;

        public void Assign(object value)
        {
            // The target is resolved and compiled once, on the first assignment, and the chosen
            // converter is cached along with it.
            if (targetDelegate == null)
            {
                Expression effective = Expr;

                foreach (BindBackConverter converter in BindBackConverter.Converters)
                {
                    if (converter.CanConvert(effective))
                    {
                        effective = converter.GetTargetExpression(effective);
                        convertBack = converter.ConvertBack;
                        break;
                    }
                }

                // Conversions such as boxing to object wrap the member access, so they are
                // stripped to reach it. Whatever remains must be a member access, or the cast
                // below throws.
                while (effective is UnaryExpression)
                {
                    effective = (effective as UnaryExpression).Operand;
                }

                MemberExpression memberExpression = (MemberExpression)effective;
                // Only the owner part is compiled. For a.B.C this evaluates a.B on every Assign,
                // so a replaced intermediate object is picked up each time.
                LambdaExpression l = Expression.Lambda(memberExpression.Expression, Enumerable.Empty<ParameterExpression>());
                targetDelegate = l.Compile();
                targetPropertyInfo = memberExpression.Member as PropertyInfo;
            }

            // A null owner makes the assignment a silent no-op.
            object target = targetDelegate.DynamicInvoke();
            if (target != null)
            {
                if (convertBack != null)
                {
                    targetPropertyInfo.SetValue(target, convertBack(value));
                }
                else
                {
                    targetPropertyInfo.SetValue(target, value);
                }
            }
        }

        public override object Calculate()
        {
            if (fullDelegate == null)
            {
                // The delegate is compiled lazily and cached, and every later call reruns it, so
                // the values are read fresh each time.
                LambdaExpression l = Expression.Lambda(Expr, Enumerable.Empty<ParameterExpression>());
                fullDelegate = l.Compile();
            }
            return fullDelegate.DynamicInvoke();
        }

        private void CreateObservers()
        {
            if (observers == null)
            {
                observers = new List<PropertyObserver>();
                CollectObservers();
            }
        }

        private void UpdateObservers()
        {
            if (observers != null)
            {
                foreach (PropertyObserver property in observers)
                {
                    property.UpdateTarget();
                }
            }
        }

        private void CollectObservers()
        {
            // The visitor adds one observer for each property access in the tree, including
            // intermediate ones such as both A and A.B in A.B.C, and passes each one this bind's
            // Changed and Trigger.
            new ObserverExpressionVisitor(observers, Changed, Trigger).Visit(Expr);
        }

        public override void Unsubscribe()
        {
            if (observers != null)
            {
                foreach (PropertyObserver property in observers)
                {
                    // Clearing the targets keeps the observer list, so a later ApplyAndSubscribe
                    // calls UpdateTarget on the same observers instead of collecting them again.
                    property.Target = null;
                }
            }
        }

        public override void ApplyAndSubscribe()
        {
            // Without a Changed callback no observers are created, so UpdateObservers does nothing
            // and the expression is only evaluated or assigned, never watched.
            if (Changed != null)
            {
                CreateObservers();
            }
            UpdateObservers();
        }
    }
}
