/*
 * Lets the user choose screens and then regenerates their preview diagrams. Invoking first saves
 * all open changes and stops if that fails. It then collects every screen node, pre-selects any
 * screens passed under the "SelectedScreens" key, and shows a selection dialog. If the user
 * confirms with at least one screen chosen, the screens are loaded and their preview images
 * rebuilt one by one on a thread-pool thread. Meanwhile a modal progress window on the calling
 * thread shows each step. Errors end the progress and are passed to the exception handling
 * service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.Commons.ExceptionHandling;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.EnterpriseArchitect.Core;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class RegenerateDiagramsAction : AbstractProjectOpenAction
    {
        public const string ActionName = "Action.RegenerateDiagrams";
        /// <summary>
        /// This is the args key a caller uses to pass a List&lt;ScreenNode&gt; that should start
        /// out checked in the dialog.
        /// </summary>
        public const string SelectedScreens = "SelectedScreens";
        private readonly INodeRepository _nodeRepository;
        private readonly IPreviewGenerationService _previewGenerationService;
        private readonly IScreenController _screenController;
        private readonly ScreenRepository _screenRepository;

        public RegenerateDiagramsAction(IScreenController screenController, IEnterpriseArchitectLink link, 
            INodeRepository nodeRepository, IPreviewGenerationService previewGenerationService, ScreenRepository screenRepository)
            : base(ActionName, "Regenerate &Diagrams", ActionStatus.Disabled, Keys.F8, link)
        {
            if (screenController == null) throw new ArgumentNullException("screenController");
            if (nodeRepository == null) throw new ArgumentNullException("nodeRepository");
            if (previewGenerationService == null) throw new ArgumentNullException("previewGenerationService");
            if (screenRepository == null) throw new ArgumentNullException("screenRepository");

            _screenController = screenController;
            _nodeRepository = nodeRepository;
            _previewGenerationService = previewGenerationService;
            _screenRepository = screenRepository;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // A false result from SaveAllChanges aborts the action before any dialog is shown.
            if (!_screenController.SaveAllChanges(false)) return;
            // FilterNodes.ForScreens keeps only the screen nodes from the repository's full child
            // list, which fills the dialog's list of choices.
            var allScreens = new List<ScreenNode>(FilterNodes.ForScreens(_nodeRepository.GetAllChildren()));
            // This is null when no preselection was passed. SetScreens receives it as given.
            List<ScreenNode> selectedScreens = GetSelectedScreens(args);
            var dialog =
                new SelectScreensDialog();
            dialog.Text = "Regenerate Diagrams for Screens";
            dialog.SetScreens(allScreens, selectedScreens);
            // Cancelling, or confirming with no screens chosen, regenerates nothing.
            if (dialog.ShowDialog() == DialogResult.OK && dialog.SelectedScreens.Count > 0)
            {
                selectedScreens = dialog.SelectedScreens;
                RegenerateDiagrams(selectedScreens);
            }
        }

        private List<ScreenNode> GetSelectedScreens(IDictionary<string, object> args)
        {
            if (args.ContainsKey(SelectedScreens))
            {
                // The as-cast yields null when the value under the key is not a List<ScreenNode>,
                // for example an array of nodes.
                return args[SelectedScreens] as List<ScreenNode>;
            }
            return null;
        }

        private void RegenerateDiagrams(ICollection<ScreenNode> screensToRegenerate)
        {
            var progressDialog = new ProgressWindow();
            progressDialog.Text = "Regenerating diagrams...";
            // The worker thread only talks to the progress window through IProgressCallback.
            IProgressCallback callback = progressDialog;
            ThreadPool.QueueUserWorkItem(
                a =>
                    {
                        try
                        {
                            // The range is set to the number of screens, and Increment(1) runs
                            // once per screen. With three screens, for example, progress goes 0,
                            // 1, 2, 3 and then End is called.
                            callback.Begin(0, screensToRegenerate.Count);
                            foreach (ScreenNode node in screensToRegenerate)
                            {
                                callback.SetText("Loading screen \"" + node.Name + "\"");
                                Screen screen = _screenRepository.Get(node.ArtifactId);
                                callback.SetText("Regenerating diagram for screen \"" +
                                                              screen.Name + "\"");
                                _previewGenerationService.UpdatePreviewImage(screen);
                                callback.Increment(1);
                            }
                            callback.SetText("All diagrams have been regenerated");
                            callback.End();

                        }
                        catch (Exception e)
                        {
                            // End is called before the error dialog so the progress window is told
                            // the work has stopped. Screens processed before the failure keep
                            // their new images.
                            callback.End();
                            ExceptionHandlingService exceptionHandler = IoC.Resolve<ExceptionHandlingService>();
                            exceptionHandler.CaptureExceptionAndShowDialog(e);
                        }
                    });
            // The window is shown only after the work has been queued. This call blocks the
            // calling thread until the window closes, and the window is owned by the currently
            // active form.
            progressDialog.ShowDialog(Form.ActiveForm);
        }
    }
}
