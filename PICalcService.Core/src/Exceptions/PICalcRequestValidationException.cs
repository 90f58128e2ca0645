using System;

namespace PICalcService.Core.Exceptions
{
    /// <summary>
    /// Request validation exception
    /// </summary>
    public class PICalcRequestValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PICalcRequestValidationException"/> class.
        /// </summary>
        public PICalcRequestValidationException(string message)
          : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PICalcRequestValidationException"/> class.
        /// </summary>
        public PICalcRequestValidationException(string message, Exception innerException)
          : base(message, innerException)
        { }
    }
}
