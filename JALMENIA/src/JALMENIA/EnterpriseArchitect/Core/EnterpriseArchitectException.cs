/*
 * Exception for failures reported by the host modelling tool. One constructor appends the tool's
 * last error text to the message. The serialization constructor lets the exception cross
 * app-domain boundaries.
 */
using System;
using System.Runtime.Serialization;

namespace JALMENIA.EnterpriseArchitect.Core
{
    [Serializable]
    public class EnterpriseArchitectException : Exception
    {
        public EnterpriseArchitectException(string message, string lastErrorMessage)
            : this(FormatMessage(message, lastErrorMessage))
        {
        }

        public EnterpriseArchitectException()
        {
        }

        public EnterpriseArchitectException(string message)
            : base(message)
        {
        }

        public EnterpriseArchitectException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected EnterpriseArchitectException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// For example, "Save failed" with "Locked" gives: Save failed (last error message was
        /// "Locked"). A null or empty last error leaves the message unchanged.
        /// </summary>
        private static string FormatMessage(string message, string lastErrorMessage)
        {
            if (!string.IsNullOrEmpty(lastErrorMessage))
                return string.Format("{0} (last error message was \"{1}\")", message, lastErrorMessage);
            return message;
        }
    }
}
