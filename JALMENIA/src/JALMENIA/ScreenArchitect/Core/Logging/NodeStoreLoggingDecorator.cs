/*
 * Wraps another INodeStore and times each of its three queries, passing every call unchanged to
 * the inner store. Each method starts a stopwatch, returns the inner store's result, and logs the
 * elapsed milliseconds at debug level from a finally block. The timing line is therefore written
 * even when the inner call throws, and the exception still propagates to the caller. The logger
 * can be set from outside and falls back to a no-op logger when none has been assigned.
 */
using System;
using System.Diagnostics;
using Castle.Core.Logging;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Logging
{
    public class NodeStoreLoggingDecorator : INodeStore
    {
        readonly INodeStore _innerStore;
        ILogger _logger;

        public NodeStoreLoggingDecorator(INodeStore innerStore)
        {
            if (innerStore == null)
                throw new ArgumentNullException("innerStore");

            _innerStore = innerStore;
        }

        /// <summary>
        /// The getter puts NullLogger.Instance in place when the field is unset or has been set to
        /// null, so the finally blocks never call a null logger.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = NullLogger.Instance;

                return _logger;
            }
            set { _logger = value; }
        }

        public AbstractNode[] GetNodes()
        {
            var sw = Stopwatch.StartNew();

            try
            {
                return _innerStore.GetNodes();
            }

            finally
            {
                Logger.DebugFormat("Executed GetNodes() - took {0}ms", sw.ElapsedMilliseconds);
            }
        }

        public AbstractNode[] GetChildren(AbstractNode parentNode)
        {
            var sw = Stopwatch.StartNew();

            try
            {
                return _innerStore.GetChildren(parentNode);
            }

            finally
            {
                Logger.DebugFormat("Executed GetChildren({0}) - took {1}ms", parentNode, sw.ElapsedMilliseconds);
            }
        }

        public AbstractNode[] GetAllNodes()
        {
            var sw = Stopwatch.StartNew();

            try
            {
                return _innerStore.GetAllNodes();
            }

            finally
            {
                Logger.DebugFormat("Executed GetAllNodes() - took {0}ms", sw.ElapsedMilliseconds);
            }
        }
    }
}
