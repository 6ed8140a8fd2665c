using System;
using System.Linq.Expressions;

namespace Belrelio
{
    /// <summary>
    /// Matches a call such as x.ToString() when x has the given type, and converts back with the
    /// supplied function.
    /// </summary>
    internal class MethodBindBackConverter : BindBackConverter
    {
        public MethodBindBackConverter(string methodName, Type valueType, Func<object, object> convert)
        {
            MethodName = methodName;
            ValueType = valueType;
            Convert = convert;
        }

        public string MethodName { get; private set; }

        public Type ValueType { get; private set; }

        public Func<object, object> Convert { get; private set; }

        public override bool CanConvert(Expression expression)
        {
            if (expression.NodeType == ExpressionType.Call)
            {
                MethodCallExpression methodCall = expression as MethodCallExpression;
                // Only the method name and the type of the object it is called on are compared, so
                // any overload with that name matches. A static call has a null Object and does not
                // match.
                if (this.MethodName == methodCall.Method.Name && methodCall.Object != null && this.ValueType == methodCall.Object.Type)
                {
                    return true;
                }
            }
            return false;
        }

        public override Expression GetTargetExpression(Expression expression)
        {
            // Writes go to the object the method was called on.
            return (expression as MethodCallExpression).Object;
        }

        public override object ConvertBack(object value)
        {
            return this.Convert(value);
        }
    }
}
