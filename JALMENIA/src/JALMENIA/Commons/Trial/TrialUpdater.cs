/*
 * Counts runs and decides expiry from a maximum run count and from a trial duration measured
 * between the first and last recorded run times. The remaining values are plain differences and
 * can go negative.
 */
using System;

namespace JALMENIA.Commons.Trial
{
    public class TrialUpdater : ITrialUpdater
    {
        private readonly int _maxExecutions;
        private readonly Func<DateTime> _nowFunction;
        private TimeSpan _trialDuration;

        public TrialUpdater(int maxExecutions, TimeSpan trialDuration)
            : this(() => DateTime.Now, maxExecutions, trialDuration)
        {
        }

        public TrialUpdater(Func<DateTime> nowFunction, int maxExecutions, TimeSpan trialDuration)
        {
            if (nowFunction == null)
            {
                throw new ArgumentNullException("nowFunction");
            }

            _nowFunction = nowFunction;
            _maxExecutions = maxExecutions;
            _trialDuration = trialDuration;
        }

        public TimeSpan Elapsed(TrialInfo info)
        {
            return info.LastExecution.Subtract(info.FirstExecution);
        }

        public TimeSpan RemainingTime(TrialInfo info)
        {
            return _trialDuration.Subtract(Elapsed(info));
        }

        public int RemainingExecutions(TrialInfo info)
        {
            return _maxExecutions - info.ExecutionCount;
        }

        public void UpdateTrialInfo(TrialInfo info)
        {
            var now = _nowFunction();

            // An expired record is left untouched, so its count and times stop changing.
            if (info.Expired)
            {
                return;
            }

            info.ExecutionCount += 1;

            // If the clock is earlier than the last run, the last-run time moves forward by the
            // same gap instead of back. For example, last 10:00 and now 8:00 gives 12:00.
            if (now < info.LastExecution)
            {
                info.LastExecution = info.LastExecution.Add(info.LastExecution.Subtract(now));
            }
            else
            {
                info.LastExecution = now;
            }

            // The count is already incremented, so with a maximum of 5 the sixth run expires.
            if (info.ExecutionCount > _maxExecutions)
            {
                info.Expired = true;
            }
            else if (info.LastExecution.Subtract(info.FirstExecution) > _trialDuration)
            {
                info.Expired = true;
            }
        }
    }
}
