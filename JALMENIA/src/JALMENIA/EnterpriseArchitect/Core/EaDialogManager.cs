/*
 * Opens the host's dialogs by looking up a package or element by GUID in the repository and taking
 * its numeric ID. It then sends a semicolon-separated command string through
 * Repository.CustomCommand on a new thread. Each public method differs only in the dialog code and
 * in the argument key, pkg or id, that carries the ID. The optional callback runs on that new
 * thread after the command returns, not on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class EaDialogManager : IEaDialogManager
    {
        private readonly IEnterpriseArchitectLink _link;

        public EaDialogManager(IEnterpriseArchitectLink link)
        {
            if (link == null)
                throw new ArgumentNullException("link");

            _link = link;
        }

        public void ShowRtfDialog(IWin32Window owner, Guid packageGuid, Action dialogClosed)
        {
            // Format B gives the braced form of the GUID. The command carries the package's
            // numeric ID, not the GUID.
            EA.Package package = _link.Repository.GetPackageByGuid(packageGuid.ToString("B"));
            int packageId = package.PackageID;

            var arguments = new Dictionary<String, String>();
            arguments.Add(PackageId, packageId.ToString());

            // The owner window handle travels in the command text as its 64-bit number, under the
            // hwnd key.
            long handle = owner.Handle.ToInt64();

            ProcessCommand(RtfDialog, handle, arguments, dialogClosed);
        }

        public void ShowPackagePropertiesDialog(IWin32Window owner, Guid packageGuid, Action dialogClosed)
        {
            EA.Package package = _link.Repository.GetPackageByGuid(packageGuid.ToString("B"));
            int packageId = package.PackageID;

            var arguments = new Dictionary<String, String>();
            arguments.Add(TargetId, packageId.ToString());

            long handle = owner.Handle.ToInt64();

            ProcessCommand(PackagePropertiesDialog, handle, arguments, dialogClosed);
        }

        public void ShowElementPropertiesDialog(IWin32Window owner, Guid elementGuid, Action dialogClosed)
        {
            EA.Element element = _link.Repository.GetElementByGuid(elementGuid.ToString("B"));
            int elementId = element.ElementID;

            var arguments = new Dictionary<String, String>();
            arguments.Add(TargetId, elementId.ToString());

            long handle = owner.Handle.ToInt64();

            ProcessCommand(ElementPropertiesDialog, handle, arguments, dialogClosed);
        }

        private const string ElementPropertiesDialog = "ELM";
        private const string AttributePropertiesDialog = "ATT";
        private const string OperationPropertiesDialog = "OP";
        private const string RtfDialog = "RTF";
        private const string PackagePropertiesDialog = "PKG";
        private const string PackageId = "pkg";
        private const string TargetId = "id";

        private void ProcessCommand(string dialogName, long handle,
            Dictionary<string, string> arguments, Action dialogClosed)
        {
            // The command text is built on the new thread. For element ID 42 and handle 1234 it is
            // Dlg=ELM;hwnd=1234;id=42;, with every argument appended as key=value;.
            ThreadStart start = () =>
                                    {
                                        StringBuilder builder = new StringBuilder();
                                        builder.AppendFormat("Dlg={0};", dialogName);
                                        builder.AppendFormat("hwnd={0};", handle);
                                        foreach (string key in arguments.Keys)
                                        {
                                            builder.AppendFormat("{0}={1};", key, arguments[key]);
                                        }

                                        _link.Repository.CustomCommand("CFormCommandHelper", "ProcessCommand",
                                                                       builder.ToString());
                                        // dialogClosed runs on this worker thread once
                                        // CustomCommand returns, so code in it that touches
                                        // Windows Forms controls must marshal back to their
                                        // thread. A null callback is skipped.
                                        if (dialogClosed != null)
                                            dialogClosed();
                                    };

            // The thread is a foreground thread, so the process stays alive until the command
            // returns.
            Thread thread = new Thread(start);
            thread.Start();
        }
    }
}
