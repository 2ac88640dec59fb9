/*
 * Adapts a log4net ILog to Castle's ILogger, so code written against Castle logging writes through
 * log4net. Every public logging method ends in one of three private Log overloads. Plain messages
 * go straight to log4net, while factory and format calls first check the level, so no message is
 * built when that level is disabled. The level queries read the log4net logger, and child loggers
 * are looked up by dotted name.
 */
using System;
using System.Globalization;
using Castle.Core.Logging;
using log4net;
using log4net.Core;
using log4net.Util;

namespace ScreenArchitect.Logging
{
    /// <summary>
    /// Castle ILogger over a log4net logger. Format calls are formatted only when the level is
    /// enabled.
    /// </summary>
    public class Log4netLogger : Castle.Core.Logging.ILogger
    {
        // log4net skips the frames of this type when it looks for the caller's location.
        private static readonly Type DeclaringType = typeof(Log4netLogger);
        /// <summary>
        /// The ILog wrapper answers most Is*Enabled checks; its underlying Logger is used wherever
        /// an explicit Level or the caller boundary type has to be passed.
        /// </summary>
        private readonly ILog _log;

        /// <summary>
        /// A null log throws ArgumentNullException, so every other member can use _log without
        /// checking it.
        /// </summary>
        public Log4netLogger(ILog log)
        {
            if (log == null)
                throw new ArgumentNullException("log");

            _log = log;
        }

        /// <summary>
        /// ILog offers no trace flag, so trace asks the underlying logger about Level.Trace
        /// directly; the other five use ILog's ready-made flags.
        /// </summary>
        public bool IsTraceEnabled { get { return IsEnabled(Level.Trace); } }
        public bool IsDebugEnabled { get { return _log.IsDebugEnabled; } }
        public bool IsInfoEnabled { get { return _log.IsInfoEnabled; } }
        public bool IsWarnEnabled { get { return _log.IsWarnEnabled; } }
        public bool IsErrorEnabled { get { return _log.IsErrorEnabled; } }
        public bool IsFatalEnabled { get { return _log.IsFatalEnabled; } }

        /// <summary>
        /// The child is the log4net logger named parent name, a dot, then the child name: parent
        /// "App.Ui" and "Grid" give "App.Ui.Grid", so log4net's name hierarchy lets it inherit the
        /// parent's level and appenders unless it is configured itself.
        /// </summary>
        public Castle.Core.Logging.ILogger CreateChildLogger(string loggerName)
        {
            return new Log4netLogger(LogManager.GetLogger(_log.Logger.Name + "." + loggerName));
        }

        /// <summary>
        /// Every level has the same seven entry points. The string forms, with or without an
        /// exception, go to the plain Log, the Func form goes to the lazy Log, and the four Format
        /// forms go to the formatting Log. Where an overload has no exception or provider, null is
        /// passed in its place.
        /// </summary>
        public void Trace(string message) { Log(Level.Trace, message, null); }
        public void Trace(Func<string> messageFactory) { Log(Level.Trace, messageFactory); }
        public void Trace(string message, Exception exception) { Log(Level.Trace, message, exception); }
        public void TraceFormat(string format, params object[] args) { Log(Level.Trace, null, null, format, args); }
        public void TraceFormat(Exception exception, string format, params object[] args) { Log(Level.Trace, exception, null, format, args); }
        public void TraceFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Trace, null, formatProvider, format, args); }
        public void TraceFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Trace, exception, formatProvider, format, args); }

        public void Debug(string message) { Log(Level.Debug, message, null); }
        public void Debug(Func<string> messageFactory) { Log(Level.Debug, messageFactory); }
        public void Debug(string message, Exception exception) { Log(Level.Debug, message, exception); }
        public void DebugFormat(string format, params object[] args) { Log(Level.Debug, null, null, format, args); }
        public void DebugFormat(Exception exception, string format, params object[] args) { Log(Level.Debug, exception, null, format, args); }
        public void DebugFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Debug, null, formatProvider, format, args); }
        public void DebugFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Debug, exception, formatProvider, format, args); }

        public void Info(string message) { Log(Level.Info, message, null); }
        public void Info(Func<string> messageFactory) { Log(Level.Info, messageFactory); }
        public void Info(string message, Exception exception) { Log(Level.Info, message, exception); }
        public void InfoFormat(string format, params object[] args) { Log(Level.Info, null, null, format, args); }
        public void InfoFormat(Exception exception, string format, params object[] args) { Log(Level.Info, exception, null, format, args); }
        public void InfoFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Info, null, formatProvider, format, args); }
        public void InfoFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Info, exception, formatProvider, format, args); }

        public void Warn(string message) { Log(Level.Warn, message, null); }
        public void Warn(Func<string> messageFactory) { Log(Level.Warn, messageFactory); }
        public void Warn(string message, Exception exception) { Log(Level.Warn, message, exception); }
        public void WarnFormat(string format, params object[] args) { Log(Level.Warn, null, null, format, args); }
        public void WarnFormat(Exception exception, string format, params object[] args) { Log(Level.Warn, exception, null, format, args); }
        public void WarnFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Warn, null, formatProvider, format, args); }
        public void WarnFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Warn, exception, formatProvider, format, args); }

        public void Error(string message) { Log(Level.Error, message, null); }
        public void Error(Func<string> messageFactory) { Log(Level.Error, messageFactory); }
        public void Error(string message, Exception exception) { Log(Level.Error, message, exception); }
        public void ErrorFormat(string format, params object[] args) { Log(Level.Error, null, null, format, args); }
        public void ErrorFormat(Exception exception, string format, params object[] args) { Log(Level.Error, exception, null, format, args); }
        public void ErrorFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Error, null, formatProvider, format, args); }
        public void ErrorFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Error, exception, formatProvider, format, args); }

        public void Fatal(string message) { Log(Level.Fatal, message, null); }
        public void Fatal(Func<string> messageFactory) { Log(Level.Fatal, messageFactory); }
        public void Fatal(string message, Exception exception) { Log(Level.Fatal, message, exception); }
        public void FatalFormat(string format, params object[] args) { Log(Level.Fatal, null, null, format, args); }
        public void FatalFormat(Exception exception, string format, params object[] args) { Log(Level.Fatal, exception, null, format, args); }
        public void FatalFormat(IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Fatal, null, formatProvider, format, args); }
        public void FatalFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) { Log(Level.Fatal, exception, formatProvider, format, args); }

        /// <summary>
        /// Asks the underlying logger, so the answer follows this logger's effective level in the
        /// log4net hierarchy.
        /// </summary>
        private bool IsEnabled(Level level)
        {
            return _log.Logger.IsEnabledFor(level);
        }

        /// <summary>
        /// Hands the message object to log4net unchanged and makes no level check of its own; the
        /// exception may be null.
        /// </summary>
        private void Log(Level level, object message, Exception exception)
        {
            _log.Logger.Log(DeclaringType, level, message, exception);
        }

        /// <summary>
        /// The factory is called only when the level is enabled, so a costly message is never built
        /// for a disabled level; the result is logged with no exception.
        /// </summary>
        private void Log(Level level, Func<string> messageFactory)
        {
            if (IsEnabled(level))
                Log(level, messageFactory(), null);
        }

        /// <summary>
        /// The level is checked before the SystemStringFormat is created, so a disabled level
        /// allocates nothing. The format and args travel to log4net inside that object and become
        /// text only when log4net renders it. With no provider, DebugFormat("{0:N1}", 1234.5)
        /// renders "1,234.5" whatever the current culture is.
        /// </summary>
        private void Log(Level level, Exception exception, IFormatProvider formatProvider, string format, object[] args)
        {
            // Without a provider, log4net's own Format methods use the invariant culture.
            if (IsEnabled(level))
                Log(level, new SystemStringFormat(formatProvider ?? CultureInfo.InvariantCulture, format, args), exception);
        }
    }
}
