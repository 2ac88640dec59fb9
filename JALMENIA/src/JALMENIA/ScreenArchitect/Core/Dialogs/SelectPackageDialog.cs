using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Lets the user pick a package from the project tree (packages only); OK is offered once a
    /// package is selected and SelectedPackage then holds it.
    /// </summary>
    public partial class SelectPackageDialog : Form
    {
        private readonly PackageStore _packageStore;
        private PrototypeModel.Package _selectedPackage;

        /// <summary>
        /// The screen repository is not needed while the tree shows no screens.
        /// </summary>
        public SelectPackageDialog(PackageStore packageStore, ScreenRepository screenRepository, INodeRepository nodeRepository)
        {
            InitializeComponent();
            _packageStore = packageStore;
            treeView.Repository = nodeRepository;
            treeView.SetOptions(new ProjectTreeViewOptions { IncludeScreens = false });
        }

        public PrototypeModel.Package SelectedPackage
        {
            get { return _selectedPackage; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            treeView.Populate();
        }

        protected virtual void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            okButton.Enabled = treeView.IsPackageSelected;
        }

        protected virtual void okButton_Click(object sender, EventArgs e)
        {
            _selectedPackage = _packageStore.GetPackage(treeView.SelectedPackage.Guid);
        }
    }
}
