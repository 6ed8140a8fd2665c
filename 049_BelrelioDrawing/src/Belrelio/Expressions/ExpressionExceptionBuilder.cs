/*
 * Factory methods that build, but do not throw, the exceptions raised while an expression is
 * evaluated. Each one formats a fixed English message from its arguments, and the caller throws
 * the result.
 */
using System;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Creates the exceptions thrown while an expression is evaluated. Conversion failures are
    /// InvalidCastException, everything else is CalculateException.
    /// </summary>
    public static class ExpressionExceptionBuilder
    {
        public static CalculateException InvalidExpression(int position, string message)
        {
            // Example: (3, "Unexpected ')'.") gives "Invalid expression at position 3: Unexpected
            // ')'.".
            return new CalculateException(string.Format("Invalid expression at position {0}: {1}", position, message));
        }

        public static InvalidCastException CanNotConvertNull(Type destinationType)
        {
            // Type.Name carries no namespace, so typeof(int) gives "Can not convert null to
            // Int32.".
            return new InvalidCastException(string.Format("Can not convert null to {0}.", destinationType.Name));
        }

        public static InvalidCastException CanNotConvert(Type sourceType, Type destinationType)
        {
            return new InvalidCastException(string.Format("Can not convert {0} to {1}.", sourceType.Name, destinationType.Name));
        }

        public static CalculateException FunctionNotFound(string functionName)
        {
            return new CalculateException(string.Format("Function '{0}' is not found.", functionName));
        }

        public static CalculateException FunctionHasInvalidParameterCount(string functionName, int parameterCount)
        {
            // parameterCount is the count the function takes, not the count it was given: ("sin",
            // 1) gives "Function 'sin' takes 1 parameter(s).".
            return new CalculateException(string.Format("Function '{0}' takes {1} parameter(s).", functionName, parameterCount));
        }

        public static CalculateException FunctionParameterHasInvalidType(string functionName, int parameterIndex, Type parameterType)
        {
            // The format puts the index before the name: ("max", 2, typeof(double)) gives
            // "Parameter 2 of function 'max' must be Double.".
            return new CalculateException(string.Format("Parameter {1} of function '{0}' must be {2}.", functionName, parameterIndex, parameterType.Name));
        }

        public static CalculateException MethodNotFound(string methodName)
        {
            return new CalculateException(string.Format("Method '{0}' is not found.", methodName));
        }

        public static CalculateException ObjectNotFound(string objectName)
        {
            return new CalculateException(string.Format("Object '{0}' is not found.", objectName));
        }
    }
}
