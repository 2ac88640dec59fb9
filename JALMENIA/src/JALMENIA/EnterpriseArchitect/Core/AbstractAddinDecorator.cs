/*
 * Forwards each Enterprise Architect add-in callback to an inner add-in, wrapping every call in a
 * try/catch so that an exception from the inner add-in is logged instead of being rethrown to the
 * host. The inner add-in comes either from the constructor or from SetAddin, which derived classes
 * call later. With the parameterless constructor it stays null until then, so each callback fails
 * with a NullReferenceException that is caught and logged. Callbacks that return a value fall back
 * to an empty string, null or false on failure. LogException logs through a logger from the IoC
 * container when it is initialized and otherwise writes to the Windows event log.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using Castle.Core.Logging;
using JALMENIA.Commons;
using ScreenArchitect.Properties;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// An implementation of the <see cref="IAddin"/> interface which allows
    /// another add-in to be decorated.
    /// </summary>
    [ComVisible(true)]
    public abstract class AbstractAddinDecorator : IAddin
    {
        /// <summary>
        /// The add-in every callback delegates to; null until SetAddin runs, and replaced by each
        /// later SetAddin call.
        /// </summary>
        private IAddin _innerAddin;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractAddinDecorator"/> class.
        /// </summary>
        protected AbstractAddinDecorator()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractAddinDecorator"/> class.
        /// </summary>
        /// <param name="innerAddin">
        /// The inner addin instance.
        /// </param>
        protected AbstractAddinDecorator(IAddin innerAddin)
        {
            // Only this constructor rejects null; the parameterless one and SetAddin accept a
            // missing inner add-in.
            if (innerAddin == null)
            {
                throw new ArgumentNullException("innerAddin");
            }
            // Goes through the same setter that derived classes use, so there is a single place
            // that assigns the inner add-in.
            SetAddin(innerAddin);
        }

        /// <summary>
        /// Gets the inner add-in for this decorator.
        /// </summary>
        /// <value>
        /// The inner add-in.
        /// </value>
        protected IAddin InnerAddin
        {
            // May return null when the parameterless constructor was used and SetAddin has not
            // been called yet.
            get { return _innerAddin; }
        }

        #region EA API

        #region EventHandling

        #region EvenNotifications

        /// <summary>
        /// Any failure, including a null inner add-in, makes this return an empty string to the
        /// host.
        /// </summary>
        public virtual string EA_Connect(Repository repository)
        {
            try
            {
                return InnerAddin.EA_Connect(repository);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return "";
            }
        }

        public virtual void EA_Disconnect()
        {
            try
            {
                InnerAddin.EA_Disconnect();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// On failure the host receives null as the menu-items result.
        /// </summary>
        public virtual object EA_GetMenuItems(Repository repository, string location, string menuName)
        {
            try
            {
                return InnerAddin.EA_GetMenuItems(repository, location, menuName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// If the inner add-in throws after changing isEnabled or isChecked, those changes stay in
        /// the ref arguments; if it throws before, the caller's values are left as they were.
        /// </summary>
        public virtual void EA_GetMenuState(Repository repository, string location, string menuName, string itemName,
                                            ref bool isEnabled, ref bool isChecked)
        {
            try
            {
                InnerAddin.EA_GetMenuState(repository, location, menuName, itemName, ref isEnabled, ref isChecked);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_MenuClick(Repository repository, string location, string menuName, string itemName)
        {
            try
            {
                InnerAddin.EA_MenuClick(repository, location, menuName, itemName);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// The ID is passed through unchanged; this wrapper never interprets it.
        /// </summary>
        public virtual void EA_OnOutputItemClicked(Repository repository, string tabName, string lineText, long ID)
        {
            try
            {
                InnerAddin.EA_OnOutputItemClicked(repository, tabName, lineText, ID);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_OnOutputItemDoubleClicked(Repository repository, string tabName, string lineText, long lineNo)
        {
            try
            {
                InnerAddin.EA_OnOutputItemDoubleClicked(repository, tabName, lineText, lineNo);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_ShowHelp(Repository repository, string location, string menuName, string itemName)
        {
            try
            {
                InnerAddin.EA_ShowHelp(repository, location, menuName, itemName);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_FileOpen(Repository repository)
        {
            try
            {
                InnerAddin.EA_FileOpen(repository);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_FileClose(Repository repository)
        {
            try
            {
                InnerAddin.EA_FileClose(repository);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// In the Enterprise Architect add-in API, a false result from a pre-delete hook blocks the
        /// deletion, so a failing inner add-in also makes the delete fail. The same fallback
        /// applies to the other pre-delete hooks below.
        /// </summary>
        public virtual bool EA_OnPreDeleteElement(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreDeleteElement(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreDeleteConnector(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreDeleteConnector(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreDeleteDiagram(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreDeleteDiagram(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreDeletePackage(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreDeletePackage(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreDeleteTechnology(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreDeleteTechnology(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The pre-new hooks follow the same rule: a failure returns false, which blocks creation
        /// of the new item.
        /// </summary>
        public virtual bool EA_OnPreNewElement(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreNewElement(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreNewConnector(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreNewConnector(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreNewAttribute(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreNewAttribute(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreNewMethod(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreNewMethod(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPreNewPackage(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPreNewPackage(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The post-new hooks also return false on failure, the same fallback used by every bool
        /// callback here.
        /// </summary>
        public virtual bool EA_OnPostNewElement(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPostNewElement(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPostNewConnector(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPostNewConnector(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPostNewAttribute(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPostNewAttribute(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPostNewMethod(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPostNewMethod(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual bool EA_OnPostNewPackage(Repository repository, EventProperties info)
        {
            try
            {
                return InnerAddin.EA_OnPostNewPackage(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Void callbacks only log a failure; the host gets no sign that the inner add-in threw.
        /// </summary>
        public virtual void EA_OnDeleteTechnology(Repository repository, EventProperties info)
        {
            try
            {
                InnerAddin.EA_OnDeleteTechnology(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_OnImportTechnology(Repository repository, EventProperties info)
        {
            try
            {
                InnerAddin.EA_OnImportTechnology(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public virtual void EA_OnPostTransform(Repository repository, EventProperties info)
        {
            try
            {
                InnerAddin.EA_OnPostTransform(repository, info);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// The guid and object type are handed on unchanged; nothing here looks up the item they
        /// name.
        /// </summary>
        public virtual void EA_OnContextItemChanged(Repository repository, string guid, ObjectType ot)
        {
            try
            {
                InnerAddin.EA_OnContextItemChanged(repository, guid, ot);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// A failure returns false, the same default used by the other bool callbacks.
        /// </summary>
        public virtual bool EA_OnContextItemDoubleClicked(Repository repository, string guid, ObjectType ot)
        {
            try
            {
                return InnerAddin.EA_OnContextItemDoubleClicked(repository, guid, ot);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public virtual void EA_OnNotifyContextItemModified(Repository repository, string guid, ObjectType ot)
        {
            try
            {
                InnerAddin.EA_OnNotifyContextItemModified(repository, guid, ot);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Sets the add-in to be decorated.
        /// </summary>
        /// <param name="addin">The add-in.</param>
        protected void SetAddin(IAddin addin)
        {
            // No null check and no release of the previous add-in: the new value simply replaces
            // the old one, and later callbacks use it.
            _innerAddin = addin;
        }

        /// <summary>
        /// Handles any exception which occurs within an add-in method.
        /// </summary>
        /// <param name="ex">The exception which occured.</param>
        protected virtual void LogException(Exception ex)
        {
            // The outer try/catch keeps a failure in the logging path itself from escaping into
            // the calling callback.
            try
            {
                // Before the container is initialized, for example while construction is still
                // under way, IoC cannot be used, so the event log is the only destination.
                if (IoC.IsInitialized)
                {
                    // Resolving the logger or writing to it can throw, for example when no ILogger
                    // is registered; the catch below handles that.
                    var logger = IoC.Resolve<ILogger>();
                    logger.Error("Exception occured in add-in method", ex);
                }
                else
                {
                    LogExceptionToEventLog(ex);
                }
            }
            catch (Exception newException)
            {
                // The original exception is written first and the logging failure second, so the
                // event log keeps both in that order.
                LogExceptionToEventLog(ex);
                // LogExceptionToEventLog swallows its own errors, so neither of these two calls
                // can throw out of this handler.
                LogExceptionToEventLog(newException);
            }
        }

        /// <summary>
        /// Static so it works without any instance state or container, and it swallows all errors
        /// so that it can be called from any catch block.
        /// </summary>
        private static void LogExceptionToEventLog(Exception ex)
        {
            try
            {
                // A null exception is still logged, using a fixed resource text in place of the
                // exception details.
                string exceptionInfo = null;
                if (ex != null)
                {
                    exceptionInfo = ex.ToString();
                }
                else
                {
                    exceptionInfo = Resources.NoExceptionInformationAvailable;
                }
                // Writes under a fixed event source name, formatted with the current UI culture.
                // If the source does not exist yet, WriteEntry tries to create it, which can fail
                // without sufficient rights; that failure is caught and discarded below.
                EventLog.WriteEntry("SA.ScreenArchitect",
                                    String.Format(
                                        CultureInfo.CurrentUICulture,
                                        Resources.ExceptionOccuredWhileLoadingAddin,
                                        exceptionInfo),
                                    EventLogEntryType.Error);
            }
            // Really, we should not swallow any exceptions - but the logging facility itself may
            // not be initialized, and EA will not trap any exceptions out of the Add-In.
            catch
            {
            }
        }
    }
}
