/*
 * Exception for conversion failures, offering an empty, a formatted and a wrapping constructor,
 * plus the serialization constructor that the Serializable attribute needs.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
    [Serializable]
    public class ConverterException : Exception
    {
        public ConverterException()
        {
        }

        /// <summary>
        /// Formats with the current UI culture; for example, ("Bad {0}", 3) gives "Bad 3".
        /// </summary>
        public ConverterException(string format, params object[] args)
            : base(string.Format(CultureInfo.CurrentUICulture, format, args))
        {
        }

        public ConverterException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ConverterException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
