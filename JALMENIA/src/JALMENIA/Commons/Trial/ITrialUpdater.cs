/*
 * Computes elapsed time, remaining time and remaining runs from a TrialInfo, and updates that same
 * record.
 */
using System;

namespace JALMENIA.Commons.Trial
{
	public interface ITrialUpdater
	{
		TimeSpan Elapsed(TrialInfo info);
		
		TimeSpan RemainingTime(TrialInfo info);

		int RemainingExecutions(TrialInfo info);

		void UpdateTrialInfo(TrialInfo info);
	}
}
