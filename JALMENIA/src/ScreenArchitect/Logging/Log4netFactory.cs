using System;
using Castle.Core.Logging;
using log4net;

namespace ScreenArchitect.Logging
{
    /// <summary>
    /// Castle logger factory over log4net: each logger is the log4net logger of the same name, so
    /// levels and appenders come from the log4net configuration.
    /// </summary>
    public class Log4netFactory : AbstractLoggerFactory
    {
        public override ILogger Create(string name)
        {
            return new Log4netLogger(LogManager.GetLogger(name));
        }

        public override ILogger Create(string name, LoggerLevel level)
        {
            // The level belongs to the log4net configuration.
            throw new NotSupportedException("Log levels are set by the log4net configuration.");
        }
    }
}
