// TEMP - replaced by the helper's dialogs before commit
using System.Collections.Generic;
using System.Windows.Forms;
namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    public class SaveAllDialog : Form { public bool AllowCancel; public List<string> ItemNames; }
    public class SelectPackageDialog : Form { public SelectPackageDialog(JALMENIA.ScreenArchitect.EnterpriseArchitectStore.PackageStore a, JALMENIA.ScreenArchitect.PrototypeModel.ScreenRepository b, JALMENIA.ScreenArchitect.PrototypeModel.Nodes.INodeRepository c){} public JALMENIA.ScreenArchitect.PrototypeModel.Package SelectedPackage { get { return null; } } }
}
