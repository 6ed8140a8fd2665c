/*
 * Declares one Calculate overload for each node type of the expression tree. Each node's Evaluate
 * calls the overload with itself, so evaluation is double dispatch: the node picks the overload
 * and the calculator decides the value. The same tree can be evaluated by different calculators
 * for different T. The site is passed through to every call for name lookups and angle units.
 */
namespace Belrelio.Expressions
{
    /// <summary>
    /// Evaluates the nodes of an expression to values of type T. Each node calls back the overload
    /// for its own type, so a calculator defines what every kind of node means.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the values.
    /// </typeparam>
    public interface ICalculator<T>
    {
        /// <summary>
        /// Receives the string literals, with doubled quotes already collapsed by the parser, and
        /// the true and false keywords as bool values.
        /// </summary>
        T Calculate(Constant constant, IExpressionSite site);

        /// <summary>
        /// The number arrives as its text, e.g. "1e3" or ".5". Turning it into a value is left to
        /// the implementation, which must read '.' as the decimal separator.
        /// </summary>
        T Calculate(NumberConstant constant, IExpressionSite site);

        T Calculate(EqualsOperator equalsOperator, IExpressionSite site);

        T Calculate(NotEqualsOperator notEqualsOperator, IExpressionSite site);

        T Calculate(ConcatOperator concatOperator, IExpressionSite site);

        T Calculate(DivideOperator divideOperator, IExpressionSite site);

        T Calculate(GreaterOperator greaterOperator, IExpressionSite site);

        T Calculate(GreaterOrEqualsOperator greaterOrEqualsOperator, IExpressionSite site);

        T Calculate(LessOperator lessOperator, IExpressionSite site);

        T Calculate(LessOrEqualsOperator lessOrEqualsOperator, IExpressionSite site);

        T Calculate(MinusOperator minusOperator, IExpressionSite site);

        T Calculate(ModOperator modOperator, IExpressionSite site);

        T Calculate(MultiplyOperator multiplyOperator, IExpressionSite site);

        T Calculate(PlusOperator plusOperator, IExpressionSite site);

        T Calculate(NotOperator notOperator, IExpressionSite site);

        T Calculate(OrOperator orOperator, IExpressionSite site);

        T Calculate(AndOperator andOperator, IExpressionSite site);

        T Calculate(UnaryMinusOperator unaryMinusOperator, IExpressionSite site);

        T Calculate(UnaryPlusOperator unaryPlusOperator, IExpressionSite site);

        /// <summary>
        /// Built by the parser from the parenthesized form (x; y), with exactly two component
        /// expressions.
        /// </summary>
        T Calculate(Vector vector, IExpressionSite site);

        T Calculate(PropertyReference propertyReference, IExpressionSite site);

        T Calculate(ObjectReference objectReference, IExpressionSite site);

        T Calculate(FunctionCall functionCall, IExpressionSite site);

        T Calculate(MethodCall methodCall, IExpressionSite site);

        T Calculate(PowerOperator powerOperator, IExpressionSite site);

        /// <summary>
        /// Arg1 is the degree and Arg2 the radicand. A prefix √9 arrives with the NumberConstant
        /// "2" as Arg1, and 3 √ 8 with 3.
        /// </summary>
        T Calculate(RootOperator rootOperator, IExpressionSite site);

        T Calculate(FactorialOperator factorialOperator, IExpressionSite site);

        T Calculate(PercentOperator percentOperator, IExpressionSite site);
    }
}
