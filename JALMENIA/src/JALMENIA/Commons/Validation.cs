using System;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Argument checks that throw the standard argument exceptions.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Null gives ArgumentNullException, an empty string ArgumentException.
        /// </summary>
        public static void NotNullOrEmpty(string value, string paramName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(paramName);
            }

            if (value.Length == 0)
            {
                throw new ArgumentException("Value must not be empty.", paramName);
            }
        }
    }

    /// <summary>
    /// Thrown when an object fails a validation rule.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
