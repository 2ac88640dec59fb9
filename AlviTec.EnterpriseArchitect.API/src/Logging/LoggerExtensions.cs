/*
 * Adds format-string overloads for four log4net ILog levels; each builds the text with
 * string.Format first, so formatting runs even when that level is switched off.
 */
using log4net;

namespace AlviTec.EnterpriseArchitect.API.Logging
{
    public static class LoggerExtensions
    {
        public static void Error(this ILog logger, string message, params object[] arguments)
        {
            // Literal braces in message must be doubled, or string.Format throws FormatException.
            logger.Error(string.Format(message, arguments));
        }

        public static void Debug(this ILog logger, string message, params object[] arguments)
        {
            logger.Debug(string.Format(message, arguments));
        }

        public static void Info(this ILog logger, string message, params object[] arguments)
        {
            logger.Info(string.Format(message, arguments));
        }

        public static void Warn(this ILog logger, string message, params object[] arguments)
        {
            logger.Warn(string.Format(message, arguments));
        }
    }
}
