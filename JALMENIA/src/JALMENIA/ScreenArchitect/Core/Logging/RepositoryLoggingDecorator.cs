/*
 * Wraps an IModelRepository for one artifact type and times each delete, lookup and save, passing
 * every call straight to the inner repository. The timing is logged at debug level from a finally
 * block, so a failing call is still logged before its exception propagates. The Logger property
 * falls back to a no-op logger, so the decorator can log before any logger is injected.
 */
using System;
using System.Diagnostics;
using Castle.Core.Logging;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.Core.Logging
{
	public class RepositoryLoggingDecorator<T> : IModelRepository<T> where T : Artifact
	{
		readonly IModelRepository<T> _innerModelRepository;
		ILogger _logger;

		public RepositoryLoggingDecorator(IModelRepository<T> innerModelRepository)
		{
			if(innerModelRepository == null)
				throw new ArgumentNullException("innerModelRepository");

			_innerModelRepository = innerModelRepository;
		}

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

		public void Delete(T item)
		{
			var sw = Stopwatch.StartNew();

			try
			{
				_innerModelRepository.Delete(item);
			}

			finally
			{
				Logger.DebugFormat("Deleting Artifact {0} - took {1}ms", item, sw.ElapsedMilliseconds);
			}
		}

		public T Get(Guid id)
		{
			var sw = Stopwatch.StartNew();

			try 
			{
				return _innerModelRepository.Get(id);
			}

			finally
			{
				// Lookups log the type name and the requested id rather than the found artifact,
				// because the returned value is never held in a variable that the finally block
				// could read.
				Logger.DebugFormat("Finding Artifact of Type: {0} with ID: {1} - took {2}ms", typeof(T).Name, id, sw.ElapsedMilliseconds);
			}
		}

		public T Get(int id)
		{
			var sw = Stopwatch.StartNew();

			try
			{
				return _innerModelRepository.Get(id);
			}

			finally
			{
				Logger.DebugFormat("Finding Artifact of Type: {0} with ID: {1} - took {2}ms", typeof(T).Name, id,
				                 sw.ElapsedMilliseconds);
			}
		}

		public void Save(T item)
		{
			var sw = Stopwatch.StartNew();

			try
			{
				_innerModelRepository.Save(item);
			}

			finally
			{
				Logger.DebugFormat("Saving Artifact: {0} - took {1}ms", item, sw.ElapsedMilliseconds);
			}
		}
	}
}
