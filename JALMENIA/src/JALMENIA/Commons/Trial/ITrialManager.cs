/*
 * Read-only view of trial state: whether it has expired, and how many runs and how much time
 * remain.
 */
using System;

namespace JALMENIA.Commons.Trial
{
	public interface ITrialManager
	{
		bool Expired { get; }
		
		int RemainingExecutions { get; }

		TimeSpan RemainingTime { get; }
	}
}
