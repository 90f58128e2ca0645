using System;

namespace PICalcService.Core.Exceptions
{
    /// <summary>
    /// Module processing exception
    /// </summary>
    public class ProcessModuleException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessModuleException"/> class.
        /// </summary>
        public ProcessModuleException(string message)
          : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessModuleException"/> class.
        /// </summary>
        public ProcessModuleException(string message, Exception innerException)
          : base(message, innerException)
        { }
    }
}
