/*
 * Serializable record of trial state. A new one starts with first and last execution both set to
 * the given time, zero executions, not expired, and the given version.
 */
using System;

namespace JALMENIA.Commons.Trial
{
    [Serializable]
    public class TrialInfo
    {
        public TrialInfo(DateTime now, string version)
        {
            FirstExecution = LastExecution = now;
            ExecutionCount = 0;
            Expired = false;
            Version = version;
        }

        public bool Expired { get; set; }
        public DateTime FirstExecution { get; set; }
        public DateTime LastExecution { get; set; }
        public int ExecutionCount { get; set; }
        public string Version { get; set; }
    }
}
