/*
 * Drives the licensing controller through scripted dialogs on a throwaway machine.
 * ScriptedUiService answers each dialog from a queue and records every dialog and message. Machine
 * builds licence and trial managers over encrypted files in its own temp folder, with a clock the
 * test can set. Each Start builds a new controller over the same files, so a later start sees what
 * an earlier one stored. The tests check the dialog sequences for a cancelled first start, a
 * refused key and an expired trial, and that the decoder refuses the keys tried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Orm;
using JALMENIA.Commons;
using JALMENIA.Commons.Licensing;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.Commons.Trial;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Licensing;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.Licensing;
using JALMENIA.ScreenArchitect.Licensing.Decoder;
using Xunit;

namespace ScreenArchitect.Tests.Licensing
{
    /// <summary>
    /// Answers each dialog from a script, types a key into the licence key dialog, and records
    /// every dialog and message in order.
    /// </summary>
    public class ScriptedUiService : IUIService
    {
        /// <summary>
        /// Each ShowDialog dequeues one answer in order, and messages consume none. A dialog beyond
        /// the script makes Dequeue throw, so a test's answers must match its dialogs exactly.
        /// </summary>
        private readonly Queue<DialogResult> _answers;
        public readonly List<string> Shown = new List<string>();

        public ScriptedUiService(params DialogResult[] answers)
        {
            _answers = new Queue<DialogResult>(answers);
        }

        public string KeyToType { get; set; }

        public DialogResult ShowDialog(Form dialog)
        {
            // The name is recorded before answering, so Shown lists dialogs and messages together
            // in the order they appeared.
            Shown.Add(dialog.GetType().Name);
            var keyDialog = dialog as LicenseKeyDialog;
            if (keyDialog != null)
            {
                // The key is placed in the dialog before its answer is returned, as if the user
                // had typed it before pressing a button.
                keyDialog.LicenseKey = KeyToType;
            }
            return _answers.Dequeue();
        }

        public void ShowErrorMessage(string caption, string message)
        {
            // Only the caption is recorded, so assertions compare entries such as "Error: Invalid
            // License" and ignore the message text.
            Shown.Add("Error: " + caption);
        }

        public void ShowMessage(string caption, string message)
        {
            Shown.Add("Message: " + caption);
        }
    }

    /// <summary>
    /// One machine's licence and trial stores in a temporary folder; each Start is one process start.
    /// </summary>
    public class Machine
    {
        /// <summary>
        /// Each Machine has a unique folder, so two machines never share licence or trial state.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sa-licensing-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The trial reads this field through a lambda on every check, so moving it forward
        /// simulates days passing between starts.
        /// </summary>
        public DateTime Now = new DateTime(2026, 1, 1);

        public string TrialPath { get { return Path.Combine(_folder, "trial.tmp"); } }

        public LicenseManager Licence()
        {
            return new LicenseManager(new EncryptedStore(Path.Combine(_folder, "licence.tmp")));
        }

        public TrialManager Trial(int executions = 100, string version = "1.0.0.0")
        {
            // Each call builds a new TrialManager over the same trial file, defaulting to 100 runs
            // within 30 days. TrialTests counts each such construction as one run.
            return new TrialManager(() => Now, () => version, new TrialUpdater(() => Now, executions, TimeSpan.FromDays(30)), new EncryptedStore(TrialPath));
        }

        /// <summary>
        /// Copies a container config to path without its process-wide licence controller, for a machine's in its place.
        /// </summary>
        public static void WriteConfigWithoutLicensingController(string configFile, string path)
        {
            // Drops every line containing the licensingController id and keeps all others. Only
            // single lines are removed, so the entry has to sit on one line. The source file is
            // read from the test base directory.
            File.WriteAllLines(path, File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile))
                                         .Where(l => !l.Contains("id=\"licensingController\"")));
        }

        public LicensingController Start(IUIService ui)
        {
            // A new controller per start, reading the stored licence and trial files.
            return new LicensingController(Trial(), Licence(), new LicenseDecoder(), ui);
        }
    }

    public class LicensingControllerTests
    {
        [Fact]
        public void First_start_cancelled_runs_the_trial_and_the_next_start_cannot_decode_the_stored_trial_key()
        {
            var machine = new Machine();
            // Cancel answers FirstInstallDialog and OK accepts TrialDialog, so the first start
            // runs as a trial.
            var ui = new ScriptedUiService(DialogResult.Cancel, DialogResult.OK);

            Assert.True(machine.Start(ui).CheckExecutionConditions());

            Assert.Equal(new[] { "FirstInstallDialog", "TrialDialog" }, ui.Shown);
            // The first start stores state, so the licence no longer reports first use.
            Assert.False(machine.Licence().IsFirstUse);
            var next = new ScriptedUiService();
            // The second start throws before showing any dialog, as the following Empty check
            // confirms.
            Assert.Throws<LicenseException>(() => machine.Start(next).CheckExecutionConditions());
            Assert.Empty(next.Shown);
        }

        [Fact]
        public void A_typed_key_is_refused_and_the_first_install_dialog_shows_again()
        {
            var machine = new Machine();
            // The script is: OK on FirstInstallDialog to enter a key, OK on LicenseKeyDialog, no
            // answer for the error message, Cancel on the second FirstInstallDialog, and OK on
            // TrialDialog.
            var ui = new ScriptedUiService(DialogResult.OK, DialogResult.OK, DialogResult.Cancel, DialogResult.OK) { KeyToType = "0TCWH-K5YWB-F4L7Y-B6BTE-KJNB7" };

            Assert.True(machine.Start(ui).CheckExecutionConditions());

            Assert.Equal(new[] { "FirstInstallDialog", "LicenseKeyDialog", "Error: Invalid License", "FirstInstallDialog", "TrialDialog" }, ui.Shown);
        }

        [Fact]
        public void An_expired_trial_refuses_to_run_when_cancelled_and_the_refusal_is_cached()
        {
            var machine = new Machine();
            // Creates the trial at day 0; moving the clock 31 days then passes the 30-day window.
            machine.Trial();
            machine.Now = machine.Now.AddDays(31);
            var ui = new ScriptedUiService(DialogResult.Cancel, DialogResult.Cancel);
            var controller = machine.Start(ui);

            Assert.False(controller.CheckExecutionConditions());
            // The second call also returns false but shows nothing, since Shown keeps only the two
            // dialogs from the first call.
            Assert.False(controller.CheckExecutionConditions());

            Assert.Equal(new[] { "FirstInstallDialog", "TrialExpiredDialog" }, ui.Shown);
        }

        [Fact]
        public void Enter_license_key_stays_enabled_after_a_refused_key_and_about_throws_without_a_decodable_key()
        {
            var machine = new Machine();
            // A single answer is enough, because the action opens the key dialog directly.
            var ui = new ScriptedUiService(DialogResult.OK) { KeyToType = "ABCDE-FGHJK-LMNPQ-RTUVW-XY012" };
            var controller = machine.Start(ui);
            var enterKey = new EnterLicenseKeyAction(controller);

            enterKey.Invoke(null);

            Assert.Equal(new[] { "LicenseKeyDialog", "Error: Invalid License" }, ui.Shown);
            // A refused key leaves the action enabled, so the user can try again.
            Assert.Equal(ActionStatus.Enabled, enterKey.Status);
            // Nothing is stored after a refusal, so the licence is still at first use.
            Assert.True(machine.Licence().IsFirstUse);
            Assert.Throws<LicenseException>(() => new HelpAboutAction(controller, ui, new StoreConnector()).Invoke(null));
        }

        [Fact]
        public void The_decoder_refuses_keys()
        {
            var decoder = new LicenseDecoder();

            Assert.Throws<LicenseException>(() => decoder.DecodeLicense("0TCWH-K5YWB-F4L7Y-B6BTE-KJNB7"));
            Assert.Throws<LicenseException>(() => decoder.DecodeLicense(null));
        }
    }
}
