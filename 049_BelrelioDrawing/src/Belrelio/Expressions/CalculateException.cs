using System;

namespace Belrelio.Expressions
{
    /// <summary>
    /// Represents an error condition which occurs during evaluating of the expression.
    /// </summary>
    public class CalculateException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of CalculateException class.
        /// </summary>
        /// <param name="message">
        /// Description of the exception that occurs.
        /// </param>
        public CalculateException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of CalculateException class specifing its inner
        /// exception.
        /// </summary>
        /// <param name="message">
        /// Description of the exeption that occurs.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public CalculateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
