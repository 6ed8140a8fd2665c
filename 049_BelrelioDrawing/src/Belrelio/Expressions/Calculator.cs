/*
 * Evaluates an expression tree in visitor style. Each node's Evaluate calls back into the matching
 * Calculate overload, which evaluates child nodes through this same instance and combines the
 * results. Values travel as boxed objects, with numbers as double and vectors as Vector2D, and
 * CastType throws expression exceptions when a conversion fails. A stack shared across the
 * recursion holds the base that percent nodes scale by: plus and minus push their left numeric
 * value, while other operators and function calls push 1.0.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Expressions
{
    public class Calculator : ICalculator<object>
    {
        #region Static fields and members

        /// <summary>
        /// One shared instance, so every call to AtomExpression.Evaluate(site) that passes no
        /// calculator uses the same percent stack.
        /// </summary>
        public static readonly ICalculator<object> Default = new Calculator();

        /// <summary>
        /// TypeUtilities does the conversion, and this wrapper turns its null answer into errors.
        /// Null into a value type such as double throws CanNotConvertNull, and a non-null value
        /// that fails to convert throws CanNotConvert naming both types.
        /// </summary>
        public static object CastType(object value, System.Type destinationType)
        {
            var convValue = TypeUtilities.CastType(value, destinationType);
            
            if (value == null && destinationType.GetTypeInfo().IsValueType)
            {
                throw ExpressionExceptionBuilder.CanNotConvertNull(destinationType);
            }

            if (value != null && convValue == null)
            {
                throw ExpressionExceptionBuilder.CanNotConvert(
                    value.GetType(),
                    destinationType);
            }
            return convValue;
        }

        public static T CastType<T>(object value)
        {
            return (T) CastType(value, typeof (T));
        }

        /// <summary>
        /// The Select is lazy: arguments are evaluated only when the result is enumerated. Callers
        /// such as the trigonometric functions force it with ToArray while the percent base pushed
        /// by the function call is still in place.
        /// </summary>
        public static IEnumerable<object> CalculateArguments(IEnumerable<AtomExpression> arguments, IExpressionSite site, ICalculator<object> calculator)
        {
            return arguments.Select(arg => arg.Evaluate(site, calculator));
        }

        /// <summary>
        /// Evaluates the operand and then converts it, so a failed conversion surfaces as a
        /// CastType exception.
        /// </summary>
        static T CalculateArgument<T>(AtomExpression expr,
            IExpressionSite site,
            ICalculator<object> calculator)
        {
            return (T) CastType(expr.Evaluate(site, calculator), typeof (T));
        }

        #endregion

        #region Constructors

        public Calculator()
        {
        }

        #endregion
        /// <summary>
        /// Bases for percent nodes. Each push is followed by a pop once the operands it applies to
        /// have been evaluated.
        /// </summary>
        private Stack<double> percentStack = new Stack<double>();
        #region ICalculator implementation

        public object Calculate(Constant constant, IExpressionSite site)
        {
            return constant.Value;
        }

        public object Calculate(NumberConstant constant, IExpressionSite site)
        {
            // Parsed with the invariant culture, so the literal "1.5" reads as one and a half
            // whatever the current culture's decimal separator is.
            return double.Parse(constant.Value, CultureInfo.InvariantCulture);
        }

        public object Calculate(EqualsOperator equalsOperator,
            IExpressionSite site)
        {
            // object.Equals compares the raw values without converting them, so the number 1 and
            // the string "1" are not equal.
            return object.Equals(equalsOperator.Arg1.Evaluate(site, this),
                equalsOperator.Arg2.Evaluate(site, this));
        }

        public object Calculate(NotEqualsOperator notEqualsOperator,
            IExpressionSite site)
        {
            return !object.Equals(notEqualsOperator.Arg1.Evaluate(site, this),
                notEqualsOperator.Arg2.Evaluate(site, this));
        }

        public object Calculate(ConcatOperator concatOperator, IExpressionSite site)
        {
            // Both sides are converted to string before they are joined.
            return CalculateArgument<string>(concatOperator.Arg1, site, this) +
                   CalculateArgument<string>(concatOperator.Arg2, site, this);
        }

        public object Calculate(DivideOperator divideOperator, IExpressionSite site)
        {
            var arg1 = divideOperator.Arg1.Evaluate(site, this);
            // Only a double left operand touches the stack. Pushing 1.0 means 200 / 50% divides by
            // 0.5 and gives 400, rather than dividing by a share of 200.
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Push(1.0);
            }
            var arg2 = divideOperator.Arg2.Evaluate(site, this);
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Pop();
            }
            // A Vector2D on the left is divided by the right side converted to double; any other
            // left side is converted to a number.
            if (arg1.GetType() == typeof (Vector2D))
            {
                return ((Vector2D) arg1)/CastType<double>(arg2);
            }
            
            return CastType<double>(arg1)/CastType<double>(arg2);
        }

        public object Calculate(GreaterOperator greaterOperator,
            IExpressionSite site)
        {
            return CalculateArgument<double>(greaterOperator.Arg1, site, this)
                >
                CalculateArgument<double>(greaterOperator.Arg2, site, this);
        }

        public object Calculate(GreaterOrEqualsOperator greaterOrEqualsOperator,
            IExpressionSite site)
        {
            return CalculateArgument<double>(greaterOrEqualsOperator.Arg1, site, this)
                >=
                CalculateArgument<double>(greaterOrEqualsOperator.Arg2, site, this);
        }

        public object Calculate(LessOperator lessOperator, IExpressionSite site)
        {
            return CalculateArgument<double>(lessOperator.Arg1, site, this)
                <
                CalculateArgument<double>(lessOperator.Arg2, site, this);
        }

        public object Calculate(LessOrEqualsOperator lessOrEqualsOperator,
            IExpressionSite site)
        {
            return CalculateArgument<double>(lessOrEqualsOperator.Arg1, site, this)
                <=
                CalculateArgument<double>(lessOrEqualsOperator.Arg2, site, this);
        }

        public object Calculate(MinusOperator minusOperator,
            IExpressionSite site)
        {
            var arg1 = minusOperator.Arg1.Evaluate(site, this);
            // The left value becomes the percent base for the right side, so 200 - 10% is 200 - 20
            // = 180. The finally block pops the base even if evaluating the right side throws.
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Push((double)arg1);
            }
            object arg2;
            try
            {
                arg2 = minusOperator.Arg2.Evaluate(site, this);
            }
            finally
            {
                if (arg1.GetType() == typeof(double))
                {
                    percentStack.Pop();
                }
            }
            // Vector arithmetic applies only when both sides are Vector2D; otherwise both are
            // converted to double.
            if (arg1.GetType() == typeof (Vector2D) && arg2.GetType() == typeof (Vector2D))
            {
                return ((Vector2D) arg1) - ((Vector2D) arg2);
            }
            return CastType<double>(arg1) - CastType<double>(arg2);
        }

        public object Calculate(ModOperator modOperator, IExpressionSite site)
        {
            // The C# remainder on doubles keeps fractions and the dividend's sign: 7.5 mod 2 gives
            // 1.5, and -7 mod 3 gives -1.
            return CalculateArgument<double>(modOperator.Arg1, site, this)
                %
                CalculateArgument<double>(modOperator.Arg2, site, this);
        }

        public object Calculate(MultiplyOperator multiplyOperator,
            IExpressionSite site)
        {
            var arg1 = multiplyOperator.Arg1.Evaluate(site, this);
            // Pushing 1.0 makes a percent on the right a plain fraction: 200 * 10% is 200 * 0.1 =
            // 20.
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Push(1.0);
            }
            var arg2 = multiplyOperator.Arg2.Evaluate(site, this);
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Pop();
            }
            if (arg1.GetType() == typeof (Vector2D))
            {
                return ((Vector2D) arg1)*CastType<double>(arg2);
            }
            return CastType<double>(arg1)*CastType<double>(arg2);
        }

        public object Calculate(PlusOperator plusOperator, IExpressionSite site)
        {
            var arg1 = plusOperator.Arg1.Evaluate(site, this);
            // As with minus, the left value is the base: 200 + 10% gives 200 + 20 = 220.
            if (arg1.GetType() == typeof(double))
            {
                percentStack.Push((double)arg1);
            }
            object arg2;
            try
            {
                arg2 = plusOperator.Arg2.Evaluate(site, this);
            }
            finally
            {
                if (arg1.GetType() == typeof(double))
                {
                    percentStack.Pop();
                }
            }
            if (arg1.GetType() == typeof (Vector2D) && arg2.GetType() == typeof (Vector2D))
            {
                return ((Vector2D) arg1) + ((Vector2D) arg2);
            }
            return CastType<double>(arg1) + CastType<double>(arg2);
        }

        public object Calculate(NotOperator notOperator, IExpressionSite site)
        {
            return !CalculateArgument<Boolean>(notOperator.Arg, site, this);
        }

        public object Calculate(OrOperator orOperator, IExpressionSite site)
        {
            // The || short-circuits, so the right operand is never evaluated or converted when the
            // left is true.
            return CalculateArgument<Boolean>(orOperator.Arg1, site, this)
                ||
                CalculateArgument<Boolean>(orOperator.Arg2, site, this);
        }

        public object Calculate(AndOperator andOperator, IExpressionSite site)
        {
            // The && short-circuits, so a false left operand leaves the right one unevaluated.
            return CalculateArgument<Boolean>(andOperator.Arg1, site, this)
                &&
                CalculateArgument<Boolean>(andOperator.Arg2, site, this);
        }

        public object Calculate(UnaryMinusOperator unaryMinusOperator,
            IExpressionSite site)
        {
            var arg1 = unaryMinusOperator.Arg.Evaluate(site, this);
            // A Vector2D is negated as a vector, and anything else as a double.
            if (arg1.GetType() == typeof (Vector2D))
            {
                return -CastType<Vector2D>(arg1);
            }
            return -CastType<double>(arg1);
        }

        public object Calculate(UnaryPlusOperator unaryPlusOperator,
            IExpressionSite site)
        {
            // Returns the operand unconverted, so +"a" stays the string "a".
            return unaryPlusOperator.Arg.Evaluate(site, this);
        }

        public object Calculate(Vector vector,
                                IExpressionSite site)
        {
            return new Vector2D(
                CalculateArgument<double>(vector.Arg1, site, this),
                CalculateArgument<double>(vector.Arg2, site, this));
        }

        public object Calculate(PropertyReference propertyReference,
            IExpressionSite site)
        {
            throw new System.NotSupportedException();
        }

        public object Calculate(ObjectReference objectReference,
            IExpressionSite site)
        {
            // Without a site no name can be resolved. With one, whatever GetObject returns, null
            // included, is the result.
            if (site != null)
            {
                return site.GetObject(objectReference.ObjectName);
            }
            throw ExpressionExceptionBuilder.ObjectNotFound(
                objectReference.ObjectName);
        }

        public object Calculate(FunctionCall functionCall,
            IExpressionSite site)
        {
            IFunction function = null;
            if (site != null)
            {
                function = site.GetFunction(functionCall.FunctionName);
            }
            // Site functions are tried first, so a site can supply its own sin in place of the
            // built-in one.
            if (function == null)
            {
                // try build-in functions
                function = BuiltInFunctions.GetFunction(functionCall.FunctionName);
            }
            if (function != null)
            {
                // A percent inside the arguments takes base 1.0, so sin(50%) receives 0.5.
                percentStack.Push(1.0);
                var res = function.Evaluate(functionCall, this, site);
                percentStack.Pop();
                return res;
            }
            throw ExpressionExceptionBuilder.FunctionNotFound(
                functionCall.FunctionName);
        }

        public object Calculate(MethodCall methodCall,
            IExpressionSite site)
        {
            throw ExpressionExceptionBuilder.MethodNotFound(methodCall.MethodName);
        }

        public object Calculate(PowerOperator powerOperator,
            IExpressionSite site)
        {
            percentStack.Push(1.0);
            var o1 = powerOperator.Arg1.Evaluate(site, this);
            var o2 = powerOperator.Arg2.Evaluate(site, this);
            percentStack.Pop();
            // Computes Arg1 raised to Arg2: 2 and 10 give 1024. The 1.0 base pushed above makes a
            // percent operand a plain fraction.
            return Math.Pow(CastType<double>(o1),
                            CastType<double>(o2));
        }

        public object Calculate(RootOperator rootOperator, IExpressionSite site)
        {
            percentStack.Push(1.0);
            var o1 = rootOperator.Arg1.Evaluate(site, this);
            var o2 = rootOperator.Arg2.Evaluate(site, this);
            percentStack.Pop();
            // Arg1 is the degree and Arg2 the radicand: a degree of 3 over 27 computes Pow(27,
            // 1/3), about 3.
            return Math.Pow(CastType<double>(o2),
                            1.0 / CastType<double>(o1));
        }

        public object Calculate(FactorialOperator factorialOperator, IExpressionSite site)
        {
            percentStack.Push(1.0);
            double result = CastType<double>(factorialOperator.Arg.Evaluate(site, this));
            percentStack.Pop();
            // A negative value yields 0, and a fractional part is dropped, so 4.7 gives 4! = 24
            // and 0.5 gives 0! = 1.
            if (result < 0)
            {
                return 0;
            }
            else if (result > 1000)
            {
                // Inputs above 1000 are rejected with a plain Exception before the loop runs.
                throw new Exception();
            }
            double intPart = Math.Floor(result);
            double res = 1;
            // The loop starts at 2: 5 gives 2*3*4*5 = 120, and 1.9 floors to 1, so the loop never
            // runs and the result is 1.
            for (var i = 2; i <= intPart; ++i)
            {
                res *= i;
            }
            return res;
        }
        public object Calculate(PercentOperator percentOperator, IExpressionSite site)
        {
            double prevVal = 1.0;
            if (percentStack.Count > 0)
            {
                prevVal = percentStack.Peek();
            }
            // The argument is scaled by 1/100 and by the innermost base, or by 1.0 when the stack
            // is empty: 10% alone gives 0.1, and within 200 + 10% it gives 20.
            return CalculateArgument<double>(percentOperator.Arg, site, this) * 0.01 * prevVal;
        }
        #endregion
    }

}
