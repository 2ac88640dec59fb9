using System;
using System.Windows.Forms;
using JALMENIA.Commons.Licensing;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core;

namespace JALMENIA.ScreenArchitect
{
    /// <summary>
    /// The stand-alone designer: the designer without the modelling tool's window, opening
    /// repositories itself. An optional argument names the repository to open.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            using (var bootStrapper = new BootStrapper(AddinEnvironment.StandAlone))
            {
                if (!bootStrapper.Container.Resolve<ILicensingController>().CheckExecutionConditions())
                {
                    return;
                }
                var link = bootStrapper.Container.Resolve<IEnterpriseArchitectLink>();
                link.Connect();
                if (args.Length > 0)
                {
                    link.OpenProject(args[0]);
                }
                Application.Run(MainForm.Instance);
            }
        }
    }
}
