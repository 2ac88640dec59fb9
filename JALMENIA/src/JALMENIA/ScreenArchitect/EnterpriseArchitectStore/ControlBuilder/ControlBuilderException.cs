using System;
using System.Runtime.Serialization;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder
{
    /// <summary>
    /// Serializable together with the protected (info, context) constructor lets this exception be
    /// rebuilt across a remoting or AppDomain boundary, and derived types need both. A message
    /// passed without args still goes through string.Format, so literal braces must be doubled.
    /// </summary>
    [Serializable]
    public class ControlBuilderException : Exception
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ControlBuilderException() { }

        /// <summary>
        /// Constructor to support string.Format()
        /// </summary>
        /// <param name="format">Format string for string.Format()</param>
        /// <param name="args">Args for string.Format()</param>
        public ControlBuilderException(string format, params object[] args)
            : base(string.Format(System.Globalization.CultureInfo.CurrentUICulture, format, args)) { }

        /// <summary>
        /// A constructor for errors that are inner exceptions.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="inner">The inner exception.</param>
        public ControlBuilderException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Constructor sed by the serialization framework to handle remote exceptions.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ControlBuilderException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
