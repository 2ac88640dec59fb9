/*
 * Exception that carries a JetFileAccessReport next to the usual message and inner exception, so a
 * catch block can read that report from the exception it catches.
 */
using System;
using System.Runtime.Serialization;
using AlviTec.EnterpriseArchitect.API.Utility;

namespace AlviTec.EnterpriseArchitect.API
{
    [Serializable]
    public class InsufficientFilePermissionsException : Exception
    {
        /// <summary>
        /// Set by each public constructor; the private setter keeps it read-only to code outside
        /// the class.
        /// </summary>
        public JetFileAccessReport Report { get; private set; }

        /// <summary>
        /// Leaves the message to the base Exception default text.
        /// </summary>
        public InsufficientFilePermissionsException(JetFileAccessReport report)
        {
            Report = report;
        }

        public InsufficientFilePermissionsException(JetFileAccessReport report, string message) : base(message)
        {
            Report = report;
        }

        public InsufficientFilePermissionsException(JetFileAccessReport report, string message, Exception inner) : base(message, inner)
        {
            Report = report;
        }

        protected InsufficientFilePermissionsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
