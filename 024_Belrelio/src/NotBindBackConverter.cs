/*
 * Lets a negated boolean expression be written back: for !IsHidden the target becomes IsHidden,
 * and a written true is stored as false.
 */
using System.Linq.Expressions;

namespace Belrelio
{
    internal class NotBindBackConverter : BindBackConverter
    {
        public override bool CanConvert(Expression expression)
        {
            return expression.NodeType == ExpressionType.Not;
        }

        public override object ConvertBack(object value)
        {
            return !((bool)value);
        }

        public override Expression GetTargetExpression(Expression expression)
        {
            return (expression as UnaryExpression).Operand;
        }
    }
}
