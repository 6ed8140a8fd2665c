namespace Belrelio.Expressions
{
    /// <summary>
    /// Возводит в степень
    /// </summary>
    public sealed class PowerOperator : Operator
    {
        /// <summary>
        /// Создает операцию возведения в степень
        /// </summary>
        /// <param name="arg1">Основание</param>
        /// <param name="arg2">Показатель</param>
        public PowerOperator(AtomExpression arg1, AtomExpression arg2)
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
            // The calculator overload for PowerOperator gets both operands; the first argument is
            // the base and the second the exponent, so swapping them changes the result.
            return calculator.Calculate(this, site);
        }
    }
}
