/*
 * Sets up logging and exception handling in a Castle Windsor kernel. Install first makes sure the
 * log and screenshot folders exist. It then registers a logging facility backed either by log4net
 * with a size-rolling file appender or by a no-op factory, depending on the config. Next it
 * resolves the registered logger factory to write environment details under a "SystemInfo" logger.
 * Last, it registers ExceptionHandlingService with the screenshot folder and the screenshot flag
 * from the config. LogDirectories derives every path from the local application data folder.
 */
using System;
using System.IO;
using Castle.Core.Logging;
using Castle.Facilities.Logging;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using JALMENIA.Commons.ExceptionHandling;

namespace ScreenArchitect.Logging
{
    public class LoggingAndExceptionHandlingConfigurator
    {
        private readonly ILoggingConfig _config;

        /// <summary>
        /// The parameterless constructor reads its options from the application settings through
        /// SettingsLoggingConfig.
        /// </summary>
        public LoggingAndExceptionHandlingConfigurator()
            : this(new SettingsLoggingConfig())
        {
            
        }

        public LoggingAndExceptionHandlingConfigurator(ILoggingConfig config)
        {
            if (config == null)
                throw new ArgumentNullException("config");

            _config = config;
        }

        public void Install(IKernel kernel)
        {
            // The folders are created whether or not logging is enabled, because the exception
            // handler is given the screenshot path in both cases.
            CreateFoldersIfTheyDontExist();

            if (_config.IsEnabled)
            {
                ConfigureLog4Net();
                // Both branches add the same facility type, so only one logging facility is ever
                // registered.
                kernel.AddFacility<LoggingFacility>(f => f.LogUsing<Log4netFactory>());
            }
            else
            {
                kernel.AddFacility<LoggingFacility>(f => f.LogUsing<NullLogFactory>());
            }

            // This call must come after the facility is added, because it resolves ILoggerFactory,
            // which the facility supplies.
            LogSystemInfo(kernel);
            ConfigureExceptionHandler(kernel);
        }

        private void CreateFoldersIfTheyDontExist()
        {
            var directories = new[]
            {
                LogDirectories.LogFilesDirectory,
                LogDirectories.ScreenshotsDirectory
            };

            foreach (string dir in directories)
            {
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
            }
        }

        private void ConfigureExceptionHandler(IKernel kernel)
        {
            kernel.Register(
                Component
                    .For<ExceptionHandlingService>()
                    .DependsOn(Dependency.OnValue("logPath", LogDirectories.ScreenshotsDirectory),
                               Dependency.OnValue("takeScreenshots", _config.TakeScreenShots)));
        }

        private void LogSystemInfo(IKernel kernel)
        {
            var systemInfoLog = kernel.Resolve<ILoggerFactory>().Create("SystemInfo");
            systemInfoLog.Info(EnvironmentDetails.EnvironmentInfo);
        }

        private void ConfigureLog4Net()
        {
            // Clears any earlier log4net setup so that repeated installs don't pile up appenders;
            // BasicConfigurator then attaches this single appender to the root logger.
            LogManager.ResetConfiguration();

            // The file rolls by size: once log.txt reaches 10MB it is moved to a numbered backup,
            // at most 10 backups are kept, and the active file keeps the same name.
            var rollingFileAppender = new RollingFileAppender
                                      {
                                          File = LogDirectories.LogFile,
                                          AppendToFile = true,
                                          Layout =
                                              new PatternLayout(
                                              "%date [%thread] %-5level %logger [%property{NDC}] - %message%newline"),
                                          RollingStyle = RollingFileAppender.RollingMode.Size,
                                          MaxSizeRollBackups = 10,
                                          MaximumFileSize = "10MB",
                                          StaticLogFileName = true,
                                          Name = "rolling-file",
                                          Threshold = ParseLevel(_config.Level)
                                      };
            // log4net needs this call after the properties are set so that the appender takes them
            // into account and opens the file.
            rollingFileAppender.ActivateOptions();

            BasicConfigurator.Configure(rollingFileAppender);
        }

        private static log4net.Core.Level ParseLevel(string level)
        {
            // The match ignores case, so "debug" and "Debug" both give Debug; any other value,
            // such as "warning" or "trace", falls back to Error.
            switch (level.ToUpper())
            {
                case "ERROR":
                    return log4net.Core.Level.Error;
                case "WARN":
                    return log4net.Core.Level.Warn;
                case "INFO":
                    return log4net.Core.Level.Info;
                case "DEBUG":
                    return log4net.Core.Level.Debug;
            }
            return log4net.Core.Level.Error;
        }
    }

    public static class LogDirectories
    {
        public static string LogFile
        {
            get
            {
                return Path.Combine(LogFilesDirectory, "log.txt");
            }
        }

        public static string LogFilesDirectory
        {
            get
            {
                // The trailing separator marks it as a folder; Path.Combine keeps it, so paths
                // built from it stay inside.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenArchitect", "logs") + Path.DirectorySeparatorChar;
            }
        }

        public static string ScreenshotsDirectory
        {
            get
            {
                // This gives the local application data folder followed by ScreenArchitect, logs,
                // screenshots, and it keeps a trailing separator like its parent folder.
                return Path.Combine(LogFilesDirectory, "screenshots" + Path.DirectorySeparatorChar);
            }
        }
    }
}
