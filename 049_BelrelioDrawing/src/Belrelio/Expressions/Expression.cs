using System;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents an expression in mathematical notation.
    /// </summary>
	public class Expression
	{
        #region Fields

        string text;
        AtomExpression expression;
        /// <summary>
        /// Each Expression owns its own parser. The parse result is cached after the first
        /// evaluation.
        /// </summary>
        Parser parser = new Parser();
        bool isParsed = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an Expression object with the specified expression string.
        /// </summary>
        /// <param name="text">
        /// The string representation of expression.
        /// </param>
        public Expression(string text)
        {
            this.text = text;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the current expression is valid or not.
        /// </summary>
		public bool IsValid
		{
			get
			{
                if (!isParsed)
                {
                    expression = parser.Parse(text);
                }
                // An Error node marks a parse failure, and any other node counts as valid.
                if (expression is Error)
                {
                    return false;
                }
                return true;
            }
		}

        /// <summary>
        /// Gets the expression string.
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        #endregion

        /// <summary>
		/// Evaluates the current expression.
		/// </summary>
        /// <param name="resultType">
        /// The type of result.
        /// </param>
        /// <param name="site">
        /// A IExpressionSite object.
        /// </param>
        /// <returns>
        /// An object of the specified type .
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression is failed.
        /// </exception>
        /// <exception cref="InvalidCastException">
        /// Could not convert result to specified resultType.
        /// </exception>
        public object Evaluate(Type resultType, IExpressionSite site)
        {
            if (!isParsed)
            {
                expression = parser.Parse(text);
                isParsed = true;
            }

            // The raw result is converted to resultType. For example, a null result requested as a
            // value type throws.
            return Calculator.CastType(expression.Evaluate(site), resultType);
        }

        /// <summary>
        /// Evaluates the current expression.
        /// </summary>
        /// <param name="resultType">
        /// The type of result.
        /// </param>
        /// <returns>
        /// An object of the specified type .
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression is failed.
        /// </exception>
        /// <exception cref="InvalidCastException">
        /// Could not convert result to specified resultType.
        /// </exception>
        public object Evaluate(Type resultType)
        {
            // With no site, trigonometric functions work in radians, and any object reference
            // fails.
            return Evaluate(resultType, null);
        }

        /// <summary>
        /// Calculates the current expression.
        /// </summary>
        /// <typeparam name="T">
        /// The type of result.
        /// </typeparam>
        /// <param name="site">
        /// A IExpressionSite object.
        /// </param>
        /// <returns>
        /// An object of the specified type.
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression is failed.
        /// </exception>
        /// <exception cref="InvalidCastException">
        /// Converting of the result to the specifed result type T is failed.
        /// </exception>
        public T Evaluate<T>(IExpressionSite site)
        {
            return (T)Evaluate(typeof(T), site);
        }

        /// <summary>
        /// Calculates the current expression.
        /// </summary>
        /// <typeparam name="T">
        /// The type of result.
        /// </typeparam>
        /// <returns>
        /// An object of the specified type.
        /// </returns>
        /// <exception cref="CalculateException">
        /// Evaluating of the expression is failed.
        /// </exception>
        /// <exception cref="InvalidCastException">
        /// Converting of the result to the specifed result type T is failed.
        /// </exception>
        public T Evaluate<T>()
        {
            return (T) Evaluate(typeof (T), null);
        }
	}

}
