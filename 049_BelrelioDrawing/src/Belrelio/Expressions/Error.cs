/*
 * Parse-failure node holding the parser's message and position. Evaluating it never reaches the
 * calculator; it throws an invalid-expression exception built from those two values.
 */
namespace Belrelio.Expressions
{
    public sealed class Error : AtomExpression
    {
        public Error(string errorMessage, int errorPosition)
        {
            ErrorMessage = errorMessage;
            ErrorPosition = errorPosition;
        }

        public string ErrorMessage
        {
            get;
            private set;
        }

        public int ErrorPosition
        {
            get;
            private set;
        }

        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            throw ExpressionExceptionBuilder.InvalidExpression(ErrorPosition, ErrorMessage);
        }
    }
}
