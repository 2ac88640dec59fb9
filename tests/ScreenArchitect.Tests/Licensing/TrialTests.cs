/*
 * Checks trial bookkeeping through Machine: runs counted across successive TrialManager
 * constructions, a fresh trial for a different version string, days counted from the movable
 * clock, and the encrypted store's round trip and its answer to an unreadable file.
 */
using System;
using System.IO;
using JALMENIA.Commons.Licensing;
using Xunit;

namespace ScreenArchitect.Tests.Licensing
{
    public class TrialTests
    {
        [Fact]
        public void The_trial_counts_runs_and_days_and_restarts_for_a_newer_version()
        {
            var runs = new Machine();
            runs.Trial(3);
            runs.Trial(3);
            // Three constructions with a limit of 3 runs leave 0, and the trial then stays expired
            // on later constructions.
            Assert.Equal(0, runs.Trial(3).RemainingExecutions);
            Assert.True(runs.Trial(3).Expired);
            Assert.True(runs.Trial(3).Expired);
            Assert.False(runs.Trial(3, "1.1.0.0").Expired);

            var days = new Machine();
            days.Trial();
            days.Now = days.Now.AddDays(10);
            // The 30-day window minus 10 elapsed days leaves 20 whole days.
            Assert.Equal(20, (int)days.Trial().RemainingTime.TotalDays);
            days.Now = days.Now.AddDays(21);
            Assert.True(days.Trial().Expired);
        }

        [Fact]
        public void The_encrypted_store_round_trips_and_reads_an_unreadable_file_as_nothing()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "store.tmp");
            var store = new EncryptedStore(path);
            // Reading before any write gives null, even though the folder does not exist yet.
            Assert.Null(store.Read());

            store.Write(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, new EncryptedStore(path).Read());

            // Plain text over the file still counts as readable, but Read gives null instead of
            // throwing.
            File.WriteAllText(path, "not encrypted");
            Assert.True(store.CanRead());
            Assert.Null(store.Read());
        }
    }
}
