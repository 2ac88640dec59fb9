/*
 * Gives callers a package-picking dialog without their building it themselves. CreateDialog makes
 * a SelectPackageDialog from the three stores passed to the constructor. After the caller has
 * shown that form, GetSelectedPackage reads the chosen package from it.
 */
using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    public class PackageSelectorService : IPackageSelectorService
    {
        private readonly INodeRepository _nodeRepository;
        private readonly PackageStore _packageStore;
        private readonly ScreenRepository _screenRepository;

        /// <summary>
        /// All three dependencies are required, and each null throws ArgumentNullException, because
        /// every dialog this service creates needs them.
        /// </summary>
        public PackageSelectorService(PackageStore packageStore, ScreenRepository screenRepository,
                                      INodeRepository nodeRepository)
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

        #region IPackageSelectorService Members

        public Form CreateDialog()
        {
            return new SelectPackageDialog(_packageStore, _screenRepository, _nodeRepository);
        }

        /// <summary>
        /// Any form that is not a SelectPackageDialog, including null, gives null, the same result
        /// as when nothing was selected.
        /// </summary>
        public Package GetSelectedPackage(Form form)
        {
            var dialog = form as SelectPackageDialog;
            if (dialog != null)
                return dialog.SelectedPackage;
            return null;
        }

        #endregion
    }
}
