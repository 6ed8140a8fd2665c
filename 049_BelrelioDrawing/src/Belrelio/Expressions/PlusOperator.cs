namespace Belrelio.Expressions
{
    /// <summary>
    /// Операция сложения
    /// </summary>
    public class PlusOperator : Operator
    {
        /// <summary>
        /// Создает операцию сложения для двух выражений
        /// </summary>
        /// <param name="arg1">Левое выражение</param>
        /// <param name="arg2">Правое выражение</param>
        public PlusOperator(AtomExpression arg1, AtomExpression arg2)
            : base(arg1, arg2)
        {
        }

        /// <summary>
        /// Вычисление выражения
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения</typeparam>
        /// <param name="site">Предоставляет данные</param>
        /// <param name="calculator">Калькулятор для вычислений</param>
        /// <returns></returns>
        public override T Evaluate<T>(IExpressionSite site, ICalculator<T> calculator)
        {
            // Dispatches to the calculator overload taking a PlusOperator, so the calculator
            // decides what addition means for T; this class holds no arithmetic of its own.
            return calculator.Calculate(this, site);
        }
    }
}
