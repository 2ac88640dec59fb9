/*
 * Base class for actions that only make sense while a project is open. Status follows the link's
 * open and closed events. GetPackageGuid picks the package a subclass should act on: it reads it
 * from the invocation arguments, or else uses the repository's first model.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EA;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    //Action to be performed when a project is already open
    public abstract class AbstractProjectOpenAction : AbstractAction
    {
        /// <summary>
        /// Dictionary key under which callers pass the target package in the args of an invoke.
        /// </summary>
        public const string PackageId = "PackageId";
        protected readonly IEnterpriseArchitectLink _link;

        public AbstractProjectOpenAction(string name, string text, ActionStatus status, Keys defaultShortcut,
                                         IEnterpriseArchitectLink link)
            : base(name, text, status, defaultShortcut)
        {
            if (link == null)
            {
                throw new System.ArgumentNullException("link");
            }
            _link = link;

            _link.ProjectClosed += new System.EventHandler(Link_ProjectStatusChanged);
            _link.ProjectOpened += new System.EventHandler(Link_ProjectStatusChanged);

            // Overwrites the status passed to the base constructor straight away, so the action
            // starts Enabled only if a project is already open.
            UpdateStatus();
        }

        private void Link_ProjectStatusChanged(object sender, System.EventArgs e)
        {
            UpdateStatus();
        }

        protected virtual void UpdateStatus()
        {
            Status = (_link.IsProjectOpen ? ActionStatus.Enabled : ActionStatus.Disabled);
        }

        protected string GetPackageGuid(Dictionary<string, object> args)
        {
            string packageGuid = "";
            if (args.ContainsKey(PackageId))
            {
                object pkgIdObject = args[PackageId];
                // A Guid value is formatted with "B": 32 hex digits with hyphens, wrapped in
                // braces. Any other object is taken as its ToString text, unchanged.
                if (pkgIdObject is System.Guid)
                {
                    packageGuid = ((System.Guid) pkgIdObject).ToString("B");
                }
                else
                {
                    packageGuid = args[PackageId].ToString();
                }
            }
            else
            {
                // Without a PackageId entry, the first entry of the repository's Models
                // collection, at index 0, is used as the package.
                Package model = (Package) _link.Repository.Models.GetAt(0);
                packageGuid = model.PackageGUID;
            }
            return packageGuid;
        }
    }
}
