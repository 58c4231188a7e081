using System;

namespace Fdt.Transformers
{
    /// <summary>
    /// Exception thrown when an FDT XML document cannot be transformed.
    /// </summary>
    public class FdtXmlTransformationException : Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="message">The error message.</param>
        public FdtXmlTransformationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="inner">The exception that caused it.</param>
        public FdtXmlTransformationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
