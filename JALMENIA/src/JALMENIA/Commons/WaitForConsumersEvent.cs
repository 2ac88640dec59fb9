/*
 * Lets threads wait until a given number of consumers have each called Set. Each Set decrements
 * the count atomically, and the call that reaches zero signals a manual-reset event. The event
 * stays signaled until Reset re-arms it with a new count. A count of zero starts signaled, and a
 * negative count throws.
 */
using System;
using System.Threading;
using ScreenArchitect.Properties;

namespace JALMENIA.Commons
{
	public class WaitForConsumersEvent : IDisposable
	{
		readonly ManualResetEvent _doneWaitingEvent;
		int _numberOfConsumers;

		public WaitForConsumersEvent(int numberOfConsumers)
		{
			bool shouldStartSignaled = SetConsumers(numberOfConsumers);
			_doneWaitingEvent = new ManualResetEvent(shouldStartSignaled);
		}

		public void Dispose()
		{
			_doneWaitingEvent.Close();
		}

		public bool WaitOne()
		{
			return _doneWaitingEvent.WaitOne();
		}

		public bool WaitOne(TimeSpan timeout)
		{
			return _doneWaitingEvent.WaitOne(timeout, false);
		}

		public void Set()
		{
			int consumers = Interlocked.Decrement(ref _numberOfConsumers);

			// Only the exact step to zero signals, so extra Set calls push the count below zero
			// without signaling again.
			if (consumers == 0)
			{
				_doneWaitingEvent.Set();
			}
		}

		public void Reset(int numberOfConsumers)
		{
			bool shouldStartSignaled = SetConsumers(numberOfConsumers);

			if ( ! shouldStartSignaled )
			{
				_doneWaitingEvent.Reset();
			}
			else
			{
				_doneWaitingEvent.Set();
			}
		}

		bool SetConsumers(int numberOfConsumers)
		{
			if (numberOfConsumers < 0)
			{
				throw new ArgumentOutOfRangeException("numberOfConsumers", numberOfConsumers, Resources.ShouldBeZeroOrGreater);
			}

			_numberOfConsumers = numberOfConsumers;

			return numberOfConsumers == 0;
		}
	}
}
