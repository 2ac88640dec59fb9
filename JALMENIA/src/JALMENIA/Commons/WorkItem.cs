/*
 * Immutable bundle of a WaitCallback, its state argument and an ExecutionContext; it can only be
 * built and read from within this assembly.
 */
using System.Threading;

namespace JALMENIA.Commons
{
	public sealed class WorkItem
	{
		#region Instance variables

		readonly WaitCallback _callback;
		readonly object _state;
		readonly ExecutionContext _ctx;

		#endregion

		#region Private Constructor

		internal WorkItem( WaitCallback wc, object state, ExecutionContext ctx )
		{
			_callback = wc;
			_state = state;
			_ctx = ctx;
		}

		#endregion

		#region Properties

		internal WaitCallback Callback { get { return _callback; } }
		internal object State { get { return _state; } }
		internal ExecutionContext Context { get { return _ctx; } }

		#endregion
	}
}
