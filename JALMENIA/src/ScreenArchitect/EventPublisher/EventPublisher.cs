using System.Collections.Generic;
using System.Threading;

namespace ScreenArchitect.EventPublisher
{
	/// <summary>
	/// There are three types of Publish calls. Async, Synchronous, and a hybrid where the publish
	/// basically does one or the other depending on whether the calling thread is the UI thread.
	/// Use with caution, since calling a form might not be expected on another thread
	/// </summary>
	public class EventPublisher : IEventPublisher
	{
		private readonly SynchronizationContext _context;
		private readonly List<System.WeakReference> _listeners = new List<System.WeakReference>();
		
		/// <summary>
		/// Captures the constructing thread's context; construct on the UI thread so Send marshals
		/// to it. With no context present, a plain SynchronizationContext is installed on this
		/// thread, and its Send runs handlers inline on the publishing thread.
		/// </summary>
		public EventPublisher()
		{
			SynchronizationContext context = SynchronizationContext.Current;
			if (null == context )
			{
				context = new SynchronizationContext();
				SynchronizationContext.SetSynchronizationContext(context);
			}
			_context = SynchronizationContext.Current;
		}

		/// <summary>
		/// Send a publish synchronously on the thread that is currently on
		/// </summary>
		/// <typeparam name="T">The type of the event to be published</typeparam>
		/// <param name="subject">Instance of T</param>
		public void PublishEvent<T>(T subject)
		{
			// Walks backwards so RemoveAt on collected listeners does not skip entries. Listeners
			// not implementing IListener<T> are passed over, and Send blocks until each handler
			// returns.
			for (int index = _listeners.Count-1 ; index >= 0; --index)
			{
				System.WeakReference reference = _listeners[index];
				if (reference.IsAlive)
				{
					SendOrPostCallback callback = null;
					IListener<T> listener = (reference.Target as IListener<T>);
					if (listener != null)
					{
						if (null == callback)
						{
							callback = (object o) => listener.Handle(subject);
						}
						_context.Send(callback, null );
					}
				}
                else
                {
                    _listeners.RemoveAt(index);
                }
			}
		}

		/// <summary>
		/// Held weakly, so the caller must keep the listener alive or it silently stops receiving.
		/// Adding the same listener twice makes it handle each event twice.
		/// </summary>
		public void AddListener(IListener listener)
		{
			_listeners.Add(new System.WeakReference(listener));
		}

		/// <summary>
		/// Removes every entry for this listener and prunes collected ones on the way.
		/// </summary>
		public void RemoveListener(IListener listener)
		{
			for (int index = _listeners.Count - 1; index >= 0; --index)
			{
				System.WeakReference reference = _listeners[index];
				if ((!reference.IsAlive) || (reference.Target == (object)listener))
				{
					_listeners.RemoveAt(index);
				}
			}
		}
	}
}
