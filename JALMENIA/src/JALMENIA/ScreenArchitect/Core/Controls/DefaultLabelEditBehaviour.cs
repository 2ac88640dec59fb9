using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// Renaming in the project tree: a package or a screen is renamed in the store when its label
    /// is edited; the root models cannot be renamed, and an empty name cancels the edit.
    /// </summary>
    public class DefaultLabelEditBehaviour
    {
        private readonly PackageStore _packageStore;
        private readonly ScreenRepository _screenRepository;

        public DefaultLabelEditBehaviour(PackageStore packageStore, ScreenRepository screenRepository)
        {
            if (packageStore == null) throw new ArgumentNullException("packageStore");
            if (screenRepository == null) throw new ArgumentNullException("screenRepository");

            _packageStore = packageStore;
            _screenRepository = screenRepository;
        }

        public void AttachTo(ProjectTreeView treeView)
        {
            treeView.BeforeLabelEdit += TreeView_BeforeLabelEdit;
            treeView.AfterLabelEdit += TreeView_AfterLabelEdit;
        }

        private void TreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var packageNode = e.Node.Tag as PackageNode;
            e.CancelEdit = packageNode != null && !packageNode.HasParent;
        }

        /// <summary>
        /// A null label means the edit ended without a change.
        /// </summary>
        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                return;
            }
            if (e.Label.Trim().Length == 0)
            {
                e.CancelEdit = true;
                return;
            }

            var packageNode = e.Node.Tag as PackageNode;
            if (packageNode != null)
            {
                Package package = _packageStore.GetPackage(packageNode.Guid);
                package.Name = e.Label;
                _packageStore.Save(package);
            }

            var screenNode = e.Node.Tag as ScreenNode;
            if (screenNode != null)
            {
                Screen screen = _screenRepository.Get(screenNode.ArtifactId);
                screen.Name = e.Label;
                _screenRepository.Save(screen);
            }
        }
    }
}
