namespace Belrelio.Expressions
{
    /// <summary>
    /// Вычисляет корень заданной степени
    /// </summary>
    public sealed class RootOperator : Operator
    {
        /// <summary>
        /// Создает операцию извлечения корня
        /// </summary>
        /// <param name="arg1">Радикал</param>
        /// <param name="arg2">Степень</param>
        public RootOperator(AtomExpression arg1, AtomExpression arg2)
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
            // The calculator overload for RootOperator receives the radicand as the first argument
            // and the degree as the second, so keep that order when building it.
            return calculator.Calculate(this, site);
        }
    }
}
