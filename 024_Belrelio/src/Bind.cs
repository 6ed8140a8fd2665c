using System;
using System.Linq.Expressions;

namespace Belrelio
{
    public abstract class Bind
    {
        public abstract void ApplyAndSubscribe();

        public abstract void Unsubscribe();

        public abstract object Calculate();

        /// <summary>
        /// Bind expression that sets <c>Children.Left.Left = Children.Left.Right</c>.
        /// </summary>
        /// 
        /// <param name="expression">An expression in the form of Children.Left.Left == Children.Left.Right</param>
        /// <param name="twoWay">Indicates whether the expression should be one-time set or two-way.</param>
        /// <param name="trigger">Used to trigger expression changes.</param>
        /// <param name="apply">The param indicates whether to perform update upon creation.</param>
        public static Bind Set(Expression<Func<bool>> expression, bool twoWay = false, BindTrigger trigger = null,
            bool apply = true, Action<object> bindBack = null)
        {
            // Only a == comparison is accepted. Any other body that is a BinaryExpression throws
            // InvalidOperationException; one that is not binary leaves e null and throws
            // NullReferenceException.
            var e = expression.Body as BinaryExpression;
            if (e.NodeType == ExpressionType.Equal)
            {
                // The left side is the target and the right side is the source.
                PropertyBind bind = new PropertyBind(e.Left, e.Right, twoWay, trigger, bindBack);
                if (apply)
                {
                    bind.ApplyAndSubscribe();
                }
                return bind;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Bind expression that sets evaluates <paramref name="expression"/>. Changed event raises when expression
        /// changes.
        /// </summary>
        /// 
        /// <param name="expression">The expression to evaluate.</param>
        /// <param name="changed">An action to invoake when the result of <c>expression</c> changes.</param>
        /// <param name="apply">The param indicates whether to perform update upon creation.</param>
        public static Bind Observe<T>(Expression<Func<T>> expression, Action changed, bool apply = true)
        {
            // No trigger is passed, so the observers use the default trigger chosen there.
            ExpressionBind bind = new ExpressionBind(expression.Body, changed, null);
            if (apply)
            {
                bind.ApplyAndSubscribe();
            }
            return bind;
        }
    }
}
