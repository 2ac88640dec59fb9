/*
 * Gives callers a screen-picking dialog and reads the chosen screen back from it. CreateDialog
 * builds a SelectScreenDialog from the three stores passed to the constructor. One overload
 * preselects a screen. GetSelectedScreen reads the result from a form the caller has shown.
 */
using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    public class ScreenSelectorService : IScreenSelectorService
    {
        private readonly INodeRepository _nodeRepository;
        private readonly PackageStore _packageStore;
        private readonly ScreenRepository _screenRepository;

        /// <summary>
        /// All three dependencies are required, and each null throws ArgumentNullException, because
        /// every dialog built here needs them.
        /// </summary>
        public ScreenSelectorService(PackageStore packageStore, ScreenRepository screenRepository, INodeRepository nodeRepository)
        {
            if (packageStore == null)
                throw new ArgumentNullException("packageStore");
            if (screenRepository == null)
                throw new ArgumentNullException("screenRepository");
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");

            _packageStore = packageStore;
            _screenRepository = screenRepository;
            _nodeRepository = nodeRepository;
        }

        #region IScreenSelectorService Members

        public Form CreateDialog()
        {
            return new SelectScreenDialog(_packageStore, _screenRepository, _nodeRepository);
        }

        /// <summary>
        /// The initializer sets SelectedScreen before the dialog is returned, so the dialog opens
        /// with that screen already selected.
        /// </summary>
        public Form CreateDialog(Screen screen)
        {
            return new SelectScreenDialog(_packageStore, _screenRepository, _nodeRepository){SelectedScreen = screen};
        }

        /// <summary>
        /// Any other form type, or null, gives null, the same as no selection.
        /// </summary>
        public Screen GetSelectedScreen(Form form)
        {
            var dialog = form as SelectScreenDialog;
            if (dialog != null)
                return dialog.SelectedScreen;
            return null;
        }

        #endregion
    }
}
