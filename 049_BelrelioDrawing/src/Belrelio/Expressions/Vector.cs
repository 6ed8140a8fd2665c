namespace Belrelio.Expressions
{
    /// <summary>
    /// Создает вектор
    /// </summary>
    public class Vector : Operator
    {
        /// <summary>
        /// Создает вектор из двух аргументов
        /// </summary>
        /// <param name="arg1">Первый аргумент</param>
        /// <param name="arg2">Второй аргумент</param>
        public Vector(AtomExpression arg1, AtomExpression arg2)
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
            // The calculator overload for Vector decides what a vector of the two arguments yields
            // as T; this node only selects that overload by its type.
            return calculator.Calculate(this, site);
        }
    }
}
