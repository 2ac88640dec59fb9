/*
 * Sits between the EA host and an inner add-in. Each overridden EA_ callback forwards to the base
 * decorator, which takes care of the wrapped IAddin, and writes a debug entry naming the callback,
 * its plain arguments and, where there is one, the result. Calls that return a value or fill ref
 * flags are logged after forwarding so the entry can show that outcome; disconnect, menu click,
 * help, output item and file events are logged before forwarding. Every override shares one
 * try/catch shape: an exception from either the inner add-in or the logging goes through
 * LogException to the injected ILogger and is then rethrown. The logger, fixed at construction, is
 * the only state this class adds.
 */
using System;
using System.Diagnostics;
using System.Text;
using Castle.Core.Logging;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// Wraps another add-in and logs every host call at debug level, plus any exception, then
    /// forwards to the wrapped add-in. Behaviour and return values pass through unchanged; only
    /// logging is added.
    /// </summary>
    public class LoggingAddinDecorator : AbstractAddinDecorator
    {
        /// <summary>
        /// Assigned once in the constructor and never reassigned; every override reads it to decide
        /// whether to log and where to send exceptions.
        /// </summary>
        private readonly ILogger _log;

        /// <summary>
        /// The log is required here because LogException falls back to the base only when no logger
        /// is set.
        /// </summary>
        public LoggingAddinDecorator(ILogger log, IAddin innerAddin) : base(innerAddin)
        {
            // By the time this check runs, base(innerAddin) has already executed, so a null log
            // fails construction only after the base constructor has received the inner add-in.
            if (log == null)
            {
                // The name passed matches the constructor parameter, so the exception identifies
                // which argument was missing.
                throw new ArgumentNullException("log");
            }

            _log = log;
        }

        /// <summary>
        /// Forwards connect and logs the string the inner add-in hands back; whatever it returns,
        /// null included, is what the host receives.
        /// </summary>
        public override string EA_Connect(Repository repository)
        {
            // Logging sits inside the try, so an exception thrown by the logger or during
            // formatting is also caught, logged and rethrown, just like one from the inner add-in.
            try
            {
                // The inner call runs first so the log line can include the value the host will
                // receive.
                string returnValue = base.EA_Connect(repository);

                // Checking IsDebugEnabled first skips building the argument array, and any
                // formatting, when debug output is off.
                if (_log.IsDebugEnabled)
                {
                    // The quotes around {0} make an empty return visible in the log as two quote
                    // marks rather than as nothing.
                    _log.DebugFormat("EA_Connect invoked, returned: \"{0}\"",
                               new object[] {returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                // Each override logs the failure and then rethrows with a bare throw. The host
                // still sees the original exception with its stack trace intact.
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards the host's disconnect notice; nothing is returned, so the entry can only record
        /// that the call arrived.
        /// </summary>
        public override void EA_Disconnect()
        {
            try
            {
                // Disconnect is logged before forwarding, so the entry is written even if the
                // inner add-in fails while tearing down.
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("EA_Disconnect invoked");
                }

                base.EA_Disconnect();
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards the menu request unchanged; location and menuName are logged as received, and
        /// the inner add-in's object, which may be null, goes back to the host as is.
        /// </summary>
        public override object EA_GetMenuItems(Repository repository,
                                               string location,
                                               string menuName)
        {
            try
            {
                // The returned menu object is logged through its default formatting, which may
                // show only a type name rather than the items.
                object returnValue = base.EA_GetMenuItems(repository, location, menuName);

                if (_log.IsDebugEnabled)
                {
                    // new[] infers object[] here because returnValue is typed object, so the two
                    // strings and the result share one argument array.
                    _log.DebugFormat(
                        "EA_GetMenuItems invoked, location: {0}, menuName: {1}, returned: {2}",
                        new[] {location, menuName, returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// isEnabled and isChecked are passed by ref straight through to the inner add-in, so
        /// whatever it writes lands in the host's variables; this override reads them but never
        /// changes them.
        /// </summary>
        public override void EA_GetMenuState(Repository repository,
                                             string location,
                                             string menuName,
                                             string itemName,
                                             ref bool isEnabled,
                                             ref bool isChecked)
        {
            try
            {
                // State is logged after the inner call so the log shows the enabled and checked
                // values the inner add-in set through the ref parameters.
                base.EA_GetMenuState(
                    repository, location, menuName, itemName, ref isEnabled, ref isChecked);

                if (_log.IsDebugEnabled)
                {
                    // Booleans format as True or False, so an enabled, unchecked item logs as
                    // "isEnabled: True, isChecked: False".
                    _log.DebugFormat(
                        "EA_GetMenuState invoked, location: {0}, menuName: {1}, itemName: {2}, isEnabled: {3}, isChecked: {4}",
                        new object[] {location, menuName, itemName, isEnabled, isChecked});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// The click is forwarded with the same four arguments it arrived with, and there is no
        /// result to report afterwards.
        /// </summary>
        public override void EA_MenuClick(Repository repository,
                                          string location,
                                          string menuName,
                                          string itemName)
        {
            try
            {
                // Click, help, output and file events are logged before forwarding. The log then
                // records that the call arrived even if the handler throws or never returns.
                if (_log.IsDebugEnabled)
                {
                    // All three arguments are strings, so new[] yields a string array, which array
                    // covariance lets stand in for the params object[] argument.
                    _log.DebugFormat(
                        "EA_MenuClick invoked, location: {0}, menuName: {1}, itemName: {2}",
                        new[] {location, menuName, itemName});
                }

                base.EA_MenuClick(repository, location, menuName, itemName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// ID is a long and is boxed into the object array for formatting; for example tabName
        /// Output and ID 42 log as "tabName: Output, lineText: ..., ID: 42".
        /// </summary>
        public override void EA_OnOutputItemClicked(Repository repository,
                                                    string tabName,
                                                    string lineText,
                                                    long ID)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnOutputItemClicked invoked, tabName: {0}, lineText: {1}, ID: {2}",
                        new object[] {tabName, lineText, ID});
                }

                base.EA_OnOutputItemClicked(repository, tabName, lineText, ID);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same shape as the single-click handler; the third value logged is the line number the
        /// host passed rather than an ID.
        /// </summary>
        public override void EA_OnOutputItemDoubleClicked(Repository repository,
                                                          string tabName,
                                                          string lineText,
                                                          long lineNo)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnOutputItemDoubleClicked invoked, tabName: {0}, lineText: {1}, lineNo: {2}",
                        new object[] {tabName, lineText, lineNo});
                }

                base.EA_OnOutputItemDoubleClicked(repository, tabName, lineText, lineNo);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Help requests carry the same location, menu and item triple as a menu click and are
        /// logged the same way, before forwarding.
        /// </summary>
        public override void EA_ShowHelp(Repository repository,
                                         string location,
                                         string menuName,
                                         string itemName)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_ShowHelp invoked, location: {0}, menuName: {1}, itemName: {2}",
                        new[] {location, menuName, itemName});
                }

                base.EA_ShowHelp(repository, location, menuName, itemName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Only the event name is logged for file open and close; the repository is forwarded but
        /// never written to the log.
        /// </summary>
        public override void EA_FileOpen(Repository repository)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("EA_FileOpen invoked");
                }

                base.EA_FileOpen(repository);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Mirrors EA_FileOpen, writing the entry before the inner add-in handles the close.
        /// </summary>
        public override void EA_FileClose(Repository repository)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.Debug("EA_FileClose invoked");
                }

                base.EA_FileClose(repository);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// The inner add-in's boolean is what the host receives; logging neither changes nor
        /// replaces it.
        /// </summary>
        public override bool EA_OnPreDeleteElement(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                // FormatProperties runs only when debug is enabled, because it walks every event
                // property.
                bool returnValue = base.EA_OnPreDeleteElement(repository, info);

                // With debug on, FormatProperties reads info after the inner call has run, so a
                // null info throws here; the catch logs that exception and rethrows it even though
                // the inner add-in returned normally.
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreDeleteElement invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreDeleteConnector(Repository repository,
                                                     EventProperties info)
        {
            try
            {
                // The returned value is passed back to the host, although this log line omits it,
                // unlike the other pre-delete events.
                bool returnValue = base.EA_OnPreDeleteConnector(repository, info);

                if (_log.IsDebugEnabled)
                {
                    // The format has a single placeholder, so only the property dump is written
                    // for this event.
                    _log.DebugFormat("EA_OnPreDeleteConnector invoked, info: {0}",
                               new object[] {FormatProperties(info)});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Follows the pre-delete pattern: forward first, then log the property dump and the
        /// returned flag.
        /// </summary>
        public override bool EA_OnPreDeleteDiagram(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreDeleteDiagram(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreDeleteDiagram invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreDeletePackage(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreDeletePackage(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreDeletePackage invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreDeleteTechnology(Repository repository,
                                                      EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreDeleteTechnology(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreDeleteTechnology invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// The pre-new events share one shape: the inner add-in decides the boolean, and the log
        /// line pairs that result with the event's properties.
        /// </summary>
        public override bool EA_OnPreNewElement(Repository repository,
                                                EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreNewElement(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreNewElement invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreNewConnector(Repository repository,
                                                  EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreNewConnector(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreNewConnector invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreNewAttribute(Repository repository,
                                                  EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreNewAttribute(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreNewAttribute invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreNewMethod(Repository repository,
                                               EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreNewMethod(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreNewMethod invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPreNewPackage(Repository repository,
                                                EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPreNewPackage(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPreNewPackage invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Post-new events are also forwarded first; their boolean result is both logged and
        /// returned to the host unchanged.
        /// </summary>
        public override bool EA_OnPostNewElement(Repository repository,
                                                 EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPostNewElement(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPostNewElement invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPostNewConnector(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPostNewConnector(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPostNewConnector invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPostNewAttribute(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPostNewAttribute(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPostNewAttribute invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPostNewMethod(Repository repository,
                                                EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPostNewMethod(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPostNewMethod invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override bool EA_OnPostNewPackage(Repository repository,
                                                 EventProperties info)
        {
            try
            {
                bool returnValue = base.EA_OnPostNewPackage(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnPostNewPackage invoked, info: {0}, returned: {1}",
                        new object[] {FormatProperties(info), returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override void EA_OnDeleteTechnology(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                // Events without a return value are logged after the inner call, so no entry
                // appears when it throws; only the exception is logged.
                base.EA_OnDeleteTechnology(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("EA_OnDeleteTechnology invoked, info: {0}",
                               new[] {FormatProperties(info)});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Technology import is forwarded first and, when debug is on, logged with its property
        /// dump.
        /// </summary>
        public override void EA_OnImportTechnology(Repository repository,
                                                   EventProperties info)
        {
            try
            {
                base.EA_OnImportTechnology(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("EA_OnImportTechnology invoked, info: {0}",
                               new[] {FormatProperties(info)});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Post-transform events follow the same forward-then-log order, with the property dump as
        /// the only logged detail.
        /// </summary>
        public override void EA_OnPostTransform(Repository repository,
                                                EventProperties info)
        {
            try
            {
                base.EA_OnPostTransform(repository, info);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("EA_OnPostTransform invoked, info: {0}",
                               new[] {FormatProperties(info)});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public override void EA_OnContextItemChanged(Repository repository,
                                                     string guid,
                                                     ObjectType ot)
        {
            try
            {
                // The object type is logged by its enum value; the guid is logged as passed, even
                // if it is null.
                base.EA_OnContextItemChanged(repository, guid, ot);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("EA_OnContextItemChanged invoked, guid: {0}, ot: {1}",
                               new object[] {guid, ot});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// The inner add-in's boolean is returned to the host; guid, object type and that result
        /// are logged together in one entry.
        /// </summary>
        public override bool EA_OnContextItemDoubleClicked(Repository repository,
                                                           string guid,
                                                           ObjectType ot)
        {
            try
            {
                bool returnValue = base.EA_OnContextItemDoubleClicked(repository, guid, ot);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnContextItemDoubleClicked invoked, guid: {0}, ot: {1}, returned: {2}",
                        new object[] {guid, ot, returnValue});
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Modification notices have no result, so only guid and object type are logged after
        /// forwarding.
        /// </summary>
        public override void EA_OnNotifyContextItemModified(Repository repository,
                                                            string guid,
                                                            ObjectType ot)
        {
            try
            {
                base.EA_OnNotifyContextItemModified(repository, guid, ot);

                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat(
                        "EA_OnNotifyContextItemModified invoked, guid: {0}, ot: {1}",
                        new object[] {guid, ot});
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a one-line dump of an event's properties for the debug log. For example, two
        /// properties give "[TopLevelObjectType: X { ... }, { ... }]". With no properties the
        /// result is "[TopLevelObjectType: X]" with no trailing space.
        /// </summary>
        private static string FormatProperties(EventProperties properties)
        {
            // One builder accumulates the whole line, so each property is appended in place rather
            // than through repeated string concatenation.
            var sb = new StringBuilder();

            // The bracket opened here is closed by the final append, whether or not any property
            // follows.
            sb.AppendFormat("[TopLevelObjectType: {0}", properties.ObjectType);

            // A space is added only when at least one property follows, so the empty case has no
            // stray blank.
            if (properties.Count > 0)
            {
                sb.Append(" ");
            }

            // Counts the properties already written; only whether it is zero or not is used.
            int i = 0;

            // Properties are written in the order the collection enumerates them, each becoming
            // one brace-delimited entry.
            foreach (EventProperty prop in properties)
            {
                // A counter, rather than a trailing trim, puts the separator before every entry
                // except the first.
                if (i > 0)
                {
                    sb.Append(", ");
                }

                sb.Append("{ ");
                // Each entry shows four fields in quotes, for example { ObjectType : "A", _name:
                // "B", Description : "C", Value: "D" }; the labels are written exactly as they
                // appear here.
                sb.AppendFormat(
                    "ObjectType : \"{0}\", _name: \"{1}\", Description : \"{2}\", Value: \"{3}\"",
                    prop.ObjectType,
                    prop.Name,
                    prop.Description,
                    prop.Value);
                sb.Append(" }");

                ++i;
            }

            // Closes the bracket opened with the top-level type, so a dump with properties ends
            // with " }]" and one without ends right after the type.
            sb.Append("]");

            return sb.ToString();
        }

        /// <summary>
        /// Sends exceptions to the injected logger. The base handler is used only if no logger is
        /// set, which the constructor never allows in this class.
        /// </summary>
        protected override void LogException(System.Exception ex)
        {
            // _log is readonly and set in the constructor after base(innerAddin) returns, so a
            // null here can only come from a call made while the base constructor is still
            // running.
            if (_log != null)
            {
                // The exception is passed as its own argument rather than formatted into the
                // message, so the logger receives the full exception alongside the fixed text.
                _log.Error("Exception occured invoking add-in method", ex);
            }
            else
            {
                base.LogException(ex);
            }
        }
    }
}
