/*
 * Mirrors changes to packages and screens into the node repository. Start subscribes to the static
 * Added, Removed, Renamed and Updated events of Package and Screen and to the link's ProjectClosed
 * event, and Stop removes the same handlers. Added, renamed and updated items become a freshly
 * built PackageNode or ScreenNode and go to ProcessUpdates as a one-element batch. Removals pass
 * only the item's GUID to ProcessRemovals, and closing the project clears the repository.
 */
using System;
using Castle.Core;
using Castle.Core.Logging;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Nodes
{
    /// <summary>
    /// Start and Stop come from Castle's IStartable interface.
    /// </summary>
    public class StoreRepositorySynchronizer : IStartable
    {
        private readonly IEnterpriseArchitectLink _link;
        private readonly INodeRepository _repository;
        private ILogger _logger;

        public StoreRepositorySynchronizer(IEnterpriseArchitectLink link, INodeRepository repository)
        {
            if( link == null ) {throw new ArgumentNullException("link"); }
            if( repository == null ) {throw new ArgumentNullException("repository"); }

            _repository = repository;
            _link = link;
        }

        /// <summary>
        /// Reading never returns null: an unset or null logger is replaced by NullLogger.Instance
        /// on first read.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger ?? (_logger = NullLogger.Instance); }
            set { _logger = value; }
        }

        public void Start()
        {
            AddScreenHandlers();
            AddPackageHandlers();
            AddProjectHandlers();
        }

        /// <summary>
        /// Package and Screen events are static, so until Stop runs their delegates keep this
        /// instance reachable. Until then it goes on handling events for every package and screen.
        /// </summary>
        public void Stop()
        {
            RemovePackageHandlers();
            RemoveScreenHandlers();
            RemoveProjectHandlers();
        }

        private void AddProjectHandlers()
        {
            _link.ProjectClosed += Link_ProjectClosed;
        }

        private void RemoveProjectHandlers()
        {
            _link.ProjectClosed -= Link_ProjectClosed;
        }

        private void AddPackageHandlers()
        {
            Package.Added += Package_Added;
            Package.Removed += Package_Removed;
            Package.Renamed += Package_Renamed;
        }

        private void AddScreenHandlers()
        {
            Screen.Added += Screen_Added;
            Screen.Removed += Screen_Removed;
            Screen.Renamed += Screen_Renamed;
            Screen.Updated += Screen_Updated;
        }

        private void RemovePackageHandlers()
        {
            Package.Added -= Package_Added;
            Package.Removed -= Package_Removed;
            Package.Renamed -= Package_Renamed;
        }

        private void RemoveScreenHandlers()
        {
            Screen.Added -= Screen_Added;
            Screen.Removed -= Screen_Removed;
            Screen.Renamed -= Screen_Renamed;
            Screen.Updated -= Screen_Updated;
        }

        /// <summary>
        /// A rename resends the whole node, built from the package's current state; the old name
        /// carried by the event args is not used.
        /// </summary>
        private void Package_Renamed(object sender, RenameEventArgs<Package> e)
        {
            PackageNode packageNode = CreatePackageNode(e.Item);
            _repository.ProcessUpdates(new[] { packageNode });
        }

        private void Package_Removed(object sender, EventArgs<Package> e)
        {
            // Only the GUID is sent. InternalKey must hold a Guid, or the unboxing cast throws.
            _repository.ProcessRemovals(new[] { (Guid) e.Item.InternalKey });
        }

        private void Package_Added(object sender, EventArgs<Package> e)
        {
            PackageNode packageNode = CreatePackageNode(e.Item);
            _repository.ProcessUpdates(new[] { packageNode });
        }

        /// <summary>
        /// Screen updates, renames and additions are handled the same way: one freshly built node
        /// goes to ProcessUpdates.
        /// </summary>
        private void Screen_Updated(object sender, EventArgs<Screen> e)
        {
            ScreenNode screenNode = CreateScreenNode(e.Item);
            _repository.ProcessUpdates(new AbstractNode[] { screenNode });
        }

        private void Screen_Renamed(object sender, RenameEventArgs<Screen> e)
        {
            ScreenNode screenNode = CreateScreenNode(e.Item);
            _repository.ProcessUpdates(new AbstractNode[] { screenNode });
        }

        private void Screen_Removed(object sender, EventArgs<Screen> e)
        {
            _repository.ProcessRemovals(new[] { (Guid)e.Item.InternalKey });
        }

        private void Screen_Added(object sender, EventArgs<Screen> e)
        {
            ScreenNode screenNode = CreateScreenNode(e.Item);
            _repository.ProcessUpdates(new AbstractNode[] { screenNode });
        }

        /// <summary>
        /// Closing the project empties the node repository through Clear.
        /// </summary>
        private void Link_ProjectClosed(object sender, EventArgs e)
        {
            _repository.Clear();
        }

        /// <summary>
        /// Model roots have no parent, so ParentGuid is set only when IsModel is false. For such
        /// packages, Parent must be loadable and carry a Guid InternalKey.
        /// </summary>
        private PackageNode CreatePackageNode(Package package)
        {
            var packageNode = new PackageNode();
            packageNode.Guid = (Guid) package.InternalKey;
            packageNode.Id = package.PackageId;
            if( !package.IsModel )
            {
                packageNode.ParentGuid = (Guid)package.Parent.InternalKey;
            }
            packageNode.Name = package.Name;
            packageNode.SortOrder = package.SortOrder;
            return packageNode;
        }

        /// <summary>
        /// Screen nodes take Id 0, carry the screen's Id as ArtifactId and use their package's GUID
        /// as ParentGuid, so the screen's Package must be set.
        /// </summary>
        private ScreenNode CreateScreenNode(Screen screen)
        {
            return new ScreenNode
                       {
                           Id = 0,
                           Guid = (Guid) screen.InternalKey,
                           ArtifactId = screen.Id,
                           ParentGuid = (Guid) screen.Package.InternalKey,
                           Name = screen.Name,
                           SortOrder = screen.SortOrder
                       };
        }
    }
}
