/*
 * Handles a bound expression of the form a ?? b when writing back: the value goes unchanged to the
 * left operand, so writing into Name ?? "none" sets Name.
 */
using System.Linq.Expressions;

namespace Belrelio
{
    internal class CoalesceBindBackConverter : BindBackConverter
    {
        public override bool CanConvert(Expression expression)
        {
            return expression.NodeType == ExpressionType.Coalesce;
        }

        public override object ConvertBack(object value)
        {
            return value;
        }

        public override Expression GetTargetExpression(Expression expression)
        {
            return (expression as BinaryExpression).Left;
        }
    }
}
