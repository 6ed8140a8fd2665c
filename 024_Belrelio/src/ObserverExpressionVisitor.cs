/*
 * Walks an expression tree and records a PropertyObserver for every property access it meets, and
 * all of them share one trigger and one change callback.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Belrelio
{
    internal class ObserverExpressionVisitor : ExpressionVisitor
    {
        public ObserverExpressionVisitor(IList<PropertyObserver> observers, System.Action changed, BindTrigger trigger)
        {
            this.observers = observers;
            this.changed = changed;
            this.trigger = trigger;
        }

        readonly IList<PropertyObserver> observers;
        readonly System.Action changed;
        readonly BindTrigger trigger;

        protected override Expression VisitMember(MemberExpression node)
        {
            // Field accesses produce no observer, but the visit still continues into their owner
            // expressions.
            if (node.Member is PropertyInfo)
            {
                // The owner of the property is compiled into its own delegate so each observer can
                // re-evaluate it. For a.B.C, the observer of C gets a delegate that evaluates a.B.
                LambdaExpression l = Expression.Lambda(node.Expression, Enumerable.Empty<ParameterExpression>());
                System.Delegate d = l.Compile();
                observers.Add(new PropertyObserver(d, node.Member as PropertyInfo, trigger, changed));
            }
            // The base visit continues into the owner expression, which is how the accesses
            // further left are recorded as well.
            return base.VisitMember(node);
        }
    }
}
